/*
 * SQLite row for one saved scan, with a database-assigned Id and the barcode format stored as an
 * int.
 */
using SQLite;

namespace QR_Scanner.Models
{
    public class Item
    {
        [PrimaryKey, AutoIncrement]
        public int Id { get; set; }
        public string Text { get; set; }
        // Ticks of the scan time.
        public long Timestamp { get; set; }
        public int BarcodeFormat { get; set; }
    }
}
