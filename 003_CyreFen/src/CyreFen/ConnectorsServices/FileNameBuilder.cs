namespace CyreFen.ConnectorsServices
{
    /// <summary>
    /// Builds a file name from parts written one after the other: FileNameBuilder.Base.Add(a).Add(b).Build().
    /// </summary>
    public class FileNameBuilder
    {
        private readonly List<string> parts = new List<string>();

        public static FileNameBuilder Base => new FileNameBuilder();

        public FileNameBuilder Add(string part)
        {
            parts.Add(part);
            return this;
        }

        public string Build() => string.Concat(parts);
    }
}
