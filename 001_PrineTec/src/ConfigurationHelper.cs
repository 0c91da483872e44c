using Microsoft.Extensions.Configuration;

namespace PrineTec
{
    /// <summary>
    /// This class is an helper to read configurations that are not available in Main Program.cs
    /// </summary>
    public static class ConfigurationHelper
    {
        /// <summary>
        /// Return the MELRATRA connection string
        /// </summary>
        public static string MELRATRAConnectionString
        {
            get
            {
                // Reads the "MELRATRAConnectionString" entry under ConnectionStrings, as the console and
                // the data model do; Initialize must have run first so Config is set.
                return Config.GetConnectionString(ZalleVel.MELRATRA.ConnectionHelper.ConnectionStringName);
            }
        }

        /// <summary>
        /// Return the configuration class interface
        /// </summary>
        public static IConfiguration Config { get; private set; }

        /// <summary>
        /// Initializes the helper with the configuration passed in the parameter
        /// </summary>
        public static void Initialize(IConfiguration Configuration)
        {
            // Process-wide static state: every caller shares it, and a later call replaces it.
            Config = Configuration;
        }
    }
}
