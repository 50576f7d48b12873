/*
 * Wraps an async SQLite connection to the scans table. The constructor blocks until the Item table
 * exists; reads and deletes then return tasks.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using QR_Scanner.Models;
using SQLite;

namespace QR_Scanner.Services
{
    public class ItemDatabase
    {
        private readonly SQLiteAsyncConnection database;

        public ItemDatabase(string dbPath)
        {
            database = new SQLiteAsyncConnection(dbPath);
            database.CreateTableAsync<Item>().Wait();
        }

        public Task<List<Item>> GetItemsAsync() => database.Table<Item>().ToListAsync();

        /// <summary>
        /// Yields null when no row has that id.
        /// </summary>
        public Task<Item> GetItemAsync(int id) => database.Table<Item>().Where(i => i.Id == id).FirstOrDefaultAsync();

        public Task<int> DeleteItemAsync(Item item) => database.DeleteAsync(item);
    }
}
