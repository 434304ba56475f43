/*
 * Defines the request body type that the proxy's JSON handlers read, two exceptions, and a license
 * record stored as JSON in data.lic in the working directory. MngrVersion loads that file when
 * constructed, falling back to a default LicData, and exposes its fields through properties. Save
 * stamps TimeStamp and stores a hash over the fields in Firma before writing the file. Check
 * deletes data.lic and throws when the record is unregistered or the stored Firma no longer
 * matches the recomputed hash. Update copies a Licencia's values in and saves.
 */
using System;
using System.Data.SQLite;

namespace EltaRix
{
    /// <summary>
    /// Shape of the POST bodies read by QueryLicencia, QueryUpdateLicencia and DeletePuesto; unqId
    /// identifies the client and its puesto.
    /// </summary>
    class LicenciaDataCliente
    {
        public string codPrograma { get; set; }
        public string codModulo { get; set; }
        public string unqId { get; set; }
    }

    public class LicDataNotRegisterException : Exception
    {
        public LicDataNotRegisterException(string message) : base(message)
        {
        }
    }

    public class LicDataInvalidDataException : Exception
    {
        public LicDataInvalidDataException(string message) : base(message)
        {
        }
    }

    public class LicData {
        public DateTime Desde;
        public DateTime Hasta;
        public int Puestos;
        public string Programa = "CF";
        public bool IsOnline = true;
        public bool IsOffline = false;
        public string Modulos = "";
        public string Llave = "";
        public string Id = "";
        public string Firma = "";
        /// <summary>
        /// Defaults to ten years before construction; Save replaces it with the current time.
        /// </summary>
        public DateTime TimeStamp = DateTime.Now.AddYears(-10);
        public bool Registrado = false;
        public LicData()
        {

        }
    }

    public class MngrVersion
    {
        public LicData v;

        /// <summary>
        /// Matches whole module names after splitting on '|': "CFCC|CFEX" makes both CFCC and CFEX
        /// true, while "CFCCX" matches neither.
        /// </summary>
        public bool CFCC
        {
            get
            {
                var m = v.Modulos.Split('|');
                return Array.IndexOf(m, "CFCC") >= 0;
            }
        }
        public bool CFEX
        {
            get
            {
                var m = v.Modulos.Split('|');
                return Array.IndexOf(m, "CFEX") >= 0;
            }
        }


        public bool Registrado
        {
            get
            {
                
                return v.Registrado;
            }
            set { v.Registrado = value; }
        }

        public string Modulo
        {
            get
            {
                if (v.Modulos == null)
                    return "";
                else
                    return v.Modulos;
            }
            // Assigns only while Modulos is non-null; if the loaded record has a null Modulos, it
            // stays null through this setter.
            set
            {
               
                if (v.Modulos != null)
                    v.Modulos = value;

            }
        }
        public string Programa
        {
            get
            {
                if (v.Programa == null)
                    return "";
                else
                    return v.Programa;

            }
            set { v.Programa = value; }
        }
        public bool IsOnline
        {
            get { return v.IsOnline; }
            // Each setter writes both fields so IsOnline and IsOffline stay opposite.
            set { v.IsOnline = value; v.IsOffline = ! value; }
        }

        public bool IsOffline
        {
            get { return v.IsOffline; }
            set { v.IsOffline = value; v.IsOnline = !value; }
        }

        public string Llave
        {
            get
            {
                if (v.Llave == null)
                    return "";
                else
                    return v.Llave;
            }
            set { v.Llave = value; }
        }

        public string Id
        {
            get
            {
                if (v.Id == null)
                    return "";
                return v.Id;
            }
            set { v.Id = value; }
        }
        /// <summary>
        /// The relative path resolves against the current working directory. A missing or
        /// unreadable file, or any exception while parsing it, leaves a default LicData with
        /// Registrado false.
        /// </summary>
        public  MngrVersion()
        {
            try
            {
                string VersionString = System.IO.File.ReadAllText(@".\data.lic");
                
                v = Newtonsoft.Json.JsonConvert.DeserializeObject<LicData>(VersionString);
                
            }
            catch (Exception ex)
            {
                v = new LicData();
            }
        }

        /// <summary>
        /// Registration is checked before the signature; both failures delete data.lic before
        /// throwing, so the next construction starts from defaults.
        /// </summary>
        public void Check()
        {
            if (! v.Registrado) {
                try
                {
                    System.IO.File.Delete(@".\data.lic");
                }
                catch { }
                 throw new LicDataNotRegisterException("No se encuentra registrado");
            }
            if (v.Firma != getSignature())
            {
                try
                {
                    System.IO.File.Delete(@".\data.lic");
                }
                catch { }
                throw new LicDataInvalidDataException("Los datos de la licencia no son válidos");
            }
        }

        public void Save()
        {
            v.TimeStamp = DateTime.Now;
            // TimeStamp is set first because it is part of the signed string.
            v.Firma = getSignature(); 
            string r = Newtonsoft.Json.JsonConvert.SerializeObject(v);
            
            System.IO.File.WriteAllText(@".\data.lic", r);
        }

        /// <summary>
        /// Registrado and Id are left unchanged; Save then re-signs with the new values.
        /// </summary>
        public void Update(Licencia l) {
            v.Puestos = l.Puestos;
            v.Desde = l.Desde;
            v.Hasta = l.Hasta;
            v.TimeStamp = DateTime.Now;
            v.Modulos = l.Modulos;
            v.Llave = l.NroLlave;
            this.Save();
        }

        /// <summary>
        /// Concatenates the fields in a fixed order and hashes the result with UnqId.Sha256.
        /// DateTime.ToString uses the current culture, so the signature depends on that culture's
        /// formats as well as on the values.
        /// </summary>
        private string getSignature()
        {

            string sig = v.Id + v.IsOffline.ToString() + v.Llave +
                v.Modulos + v.Programa + v.TimeStamp.ToString()+v.Desde.ToString()+v.Hasta.ToString()+v.Puestos.ToString();
            return UnqId.Sha256(sig);
        }

        
    }

}
