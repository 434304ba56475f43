namespace CF
{
    /// <summary>
    /// Códigos de esta máquina para un programa, derivados del UnqId.
    /// </summary>
    public static class HardwareInfo
    {
        public static string GenerateUID(string programa)
        {
            return HelperHash.GetMD5(UnqId.GetUnqId() + programa).ToUpper();
        }

        public static string GenerateAppId(string programa)
        {
            return HelperHash.GetMD5(programa).ToUpper();
        }
    }
}
