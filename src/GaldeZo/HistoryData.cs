namespace GaldeZo
{
    /// <summary>
    /// The data set that the designer places on frm_main (historyData1); the history itself is
    /// held by History.HistoryDataSet.
    /// </summary>
    public class HistoryData : System.Data.DataSet
    {
    }
}
