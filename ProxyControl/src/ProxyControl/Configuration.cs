/*
 * Wraps an INI-style store in typed getters and setters addressed by section and key. Every read
 * goes through TryGetValue, which treats a missing key and a key with an empty value alike, so
 * each public getter falls back to its default in both cases. GetInteger and GetDouble parse the
 * text and clamp it into a range the caller gives, and GetBoolean maps text to true or false.
 * Writes and deletes pass straight through to the store.
 */
using System;

namespace ProxyControl
{
    internal class Configuration
    {
        /// <summary>
        /// Every member reads and writes through this one store for the object's lifetime, so a
        /// change made by one call is seen by the next.
        /// </summary>
        private IniFile propiedades;

        public Configuration(string configPath)
        {
            propiedades = new IniFile(configPath, false);
        }

        public Configuration()
        {
            // Passes null as the path, leaving it to IniFile how that case is handled.
            propiedades = new IniFile(null, false);
        }

        #region Acceso a las propiedades de la configuración
        /// <summary>
        /// Returns true only when the key exists and holds non-empty text. With create set, a
        /// missing key is written with an empty value, so later calls find the key but still return
        /// false.
        /// </summary>
        bool TryGetValue(string section, string key, out string value, bool create = false)
        {
            value = "";
            if (propiedades.KeyExists(key, section))
            {
                value = propiedades.Read(key, section);
                return !String.IsNullOrEmpty(value);
            }
            else
            {
                if (create)
                {
                    propiedades.Write(key, "", section);
                }
                return false;
            }
        }


        bool TryDeleteKey(string section, string key)
        {
            if (propiedades.KeyExists(key, section))
            {
                propiedades.DeleteKey(key, section);
                return true;
            }
            else
                return false;
        }
        /// <summary>
        /// Returns true whether or not the section existed, so DeleteSection reports true in every
        /// case.
        /// </summary>
        bool TryDeleteSection(string section)
        {
            propiedades.DeleteSection(section);
            return true;
        }

        public bool DeleteValue(string section, string key)
        {
            if(TryDeleteKey(section, key))
            {
                return true;
            }
            else
                return false;
        }

        public bool DeleteSection(string section)
        {
            if (TryDeleteSection(section))
            {
                return true;
            }
            else
                return false;
        }

        /// <summary>
        /// An empty stored value yields defaultValue, just as a missing key does.
        /// </summary>
        public string GetValue(string section, string key, string defaultValue = "", bool create = false)
        {
            string v;
            if (!TryGetValue(section, key, out v, create))
                return defaultValue;
            else
                return v;
        }

        public bool SetValue(string section, string key, string value)
        {
            if (TrySetValue(section, key, value))
                return true;
            else
                return false;
        }

        bool TrySetValue(string section, string key, string value)
        {
            propiedades.Write(key, value, section);
            return true;
        }

        /// <summary>
        /// Read-only, with an empty default, and it never creates the key.
        /// </summary>
        public string this[string section, string key]
        {
            get
            {
                return GetValue(section, key);
            }
        }

        public int GetInteger(string section, string key, int defaultValue = 0, int minValue = int.MinValue, int maxValue = int.MaxValue)
        {
            string v;
            if (!TryGetValue(section, key, out v))
                return defaultValue;
            else
            {
                int result;
                if (!int.TryParse(v, out result))
                {
                    double doubleResult; // ver si es double (Ej: "5,7")
                    if (!double.TryParse(v, out doubleResult))
                        return defaultValue;
                    // The cast truncates toward zero, so "5,7" gives 5 and "-5,7" gives -5. The
                    // value is clamped first, so one outside the int range gives the nearest bound.
                    result = (int)Math.Max(minValue, Math.Min(maxValue, doubleResult));
                }
                // These bounds also apply to the plain int path. For example, "15" with minValue 0
                // and maxValue 10 gives 10.
                if (result < minValue)
                    result = minValue;
                if (result > maxValue)
                    result = maxValue;
                return result;
            }
        }

        public double GetDouble(string section, string key, double defaultValue = 0, double minValue = double.MinValue, double maxValue = double.MaxValue)
        {
            string v;
            if (!TryGetValue(section, key, out v))
                return defaultValue;
            else
            {
                double result;
                // Text that does not parse returns defaultValue without clamping, even if the
                // default lies outside the range.
                if (!double.TryParse(v, out result))
                    return defaultValue;
                else
                {
                    if (result < minValue)
                        result = minValue;
                    if (result > maxValue)
                        result = maxValue;
                    return result;
                }
            }
        } 

        public bool GetBoolean(string section, string key, bool defaultValue = false)
        {
            string v;
            // Only "0" and text starting with f or F, as in "false", read as false. Any other
            // non-empty text, such as "no" or "1", reads as true.
            if (!TryGetValue(section, key, out v))
                return defaultValue;
            else
                return (v != "0" && !v.StartsWith("f", true, null));
        } 
        #endregion
    }


}
