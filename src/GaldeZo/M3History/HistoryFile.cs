namespace GaldeZo.M3History
{
    /// <summary>
    /// One History*.txt file of an M3.
    /// </summary>
    public class HistoryFile
    {
        public HistoryFile(string fileContent)
        {
            FileContent = fileContent;
        }

        public string FileContent { get; private set; }
    }
}
