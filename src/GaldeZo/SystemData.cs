using System;

namespace GaldeZo
{
    /// <summary>
    /// The values of a clock's System.txt: one value a line, its name, a tab, the value.
    /// </summary>
    public class SystemData
    {
        public string Type { get; private set; }
        public string Serialnumber { get; private set; }
        public string Country { get; private set; }
        public string Softwareversion { get; private set; }
        public string Testversion { get; private set; }

        public void LoadFromString(string Content)
        {
            // Lines end in CRLF as in History.txt; lines without a tab or with another name are
            // ignored.
            foreach (string line in Content.Split(new String[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries))
            {
                string[] fields = line.Split(new char[] { '\t' }, 2);
                if (fields.Length < 2)
                    continue;
                switch (fields[0])
                {
                    case "Type": Type = fields[1]; break;
                    case "Serialnumber": Serialnumber = fields[1]; break;
                    case "Country": Country = fields[1]; break;
                    case "Softwareversion": Softwareversion = fields[1]; break;
                    case "Testversion": Testversion = fields[1]; break;
                }
            }
        }
    }
}
