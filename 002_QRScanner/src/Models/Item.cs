using SQLite;

namespace QR_Scanner.Models
{
    public class Item
    {
        [PrimaryKey, AutoIncrement]
        public int Id { get; set; }
        public string Text { get; set; }
        // DateTime ticks of the scan.
        public long Timestamp { get; set; }
        // The ZXing.BarcodeFormat value.
        public int BarcodeFormat { get; set; }
    }
}
