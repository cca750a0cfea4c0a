using System.Data.Entity;
using OgrenciEklemeUygulamaProjesi.ORM.Models;

namespace OgrenciEklemeUygulamaProjesi.ORM
{
    /// <summary>
    /// Reads the connection string named TestContext; database initialization is turned off in config.
    /// </summary>
    public class TestContext : DbContext
    {
        public DbSet<Ogrenci> Ogrenciler { get; set; }
    }
}
