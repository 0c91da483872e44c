using System.Text;

namespace CyreFen.Util
{
    /// <summary>
    /// One export file, {prefix}_{yyyyMMdd}_{HH_mm_ssfff}.csv in the folder, named as CreateCsv
    /// names its files and written in ASCII like them. The writer is closed with the context.
    /// onDemandMode does not change the file: on-demand callers already pass the on-demand folder.
    /// </summary>
    public class FileWritingContext : IDisposable
    {
        private readonly string filePath;
        private StreamWriter writer;

        public FileWritingContext(DateTime date, string folder, string prefix, bool onDemandMode = false)
        {
            filePath = Path.Combine(folder, $"{prefix}_{date:yyyyMMdd}_{DateTime.Now:HH_mm_ssfff}.csv");
        }

        public TextWriter GetWriter()
        {
            return writer ??= new StreamWriter(filePath, false, Encoding.ASCII);
        }

        public void Dispose()
        {
            writer?.Dispose();
        }
    }
}
