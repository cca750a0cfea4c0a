/*
 * Checks the repository's soft delete against a fresh SQLite database, and checks the HTML wrapper
 * for user messages. The constructor runs before each test and rebuilds the database file from
 * schema.sql. The repository test adds two students, deletes one, and compares the active-only
 * queries with the ones that cover the whole table.
 */
using System;
using System.Data.SQLite;
using System.IO;
using System.Linq;
using OgrenciEklemeUygulamaProjesi.ORM.Models;
using OgrenciEklemeUygulamaProjesi.Repository;
using OgrenciEklemeUygulamaProjesi.UI;
using Xunit;

namespace OgrenciEklemeUygulamaProjesi.Tests
{
    public class RepositoryTests
    {
        public RepositoryTests()
        {
            // A throwaway database made from the shipped schema; App.config points TestContext at it.
            var db = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "repository-test.db");
            // File.Delete does not throw when the file is missing, so the first run also works.
            File.Delete(db);
            using (var baglanti = new SQLiteConnection("data source=" + db))
            using (var komut = new SQLiteCommand(File.ReadAllText(Path.Combine(Site.Kok, "OgrenciEklemeUygulamaProjesi.ORM/schema.sql")), baglanti))
            {
                baglanti.Open();
                komut.ExecuteNonQuery();
            }
        }

        [Fact]
        public void Ekle_aktif_yapar_Sil_yalniz_pasif_yapar_ve_aktif_aramalar_onu_disarida_birakir()
        {
            var repo = new OgrenciRepository();
            repo.Ekle(new Ogrenci { Ad = "Ali", Soyad = "Veli", Yas = 20 });
            repo.Ekle(new Ogrenci { Ad = "Ayşe", Soyad = "Kaya", Yas = 21 });
            // The new row comes back active even though AktifMi was never set on the object.
            Assert.True(repo.Getir(x => x.Ad == "Ali").AktifMi);

            repo.Sil(repo.Getir(x => x.Ad == "Ali"));

            Assert.False(repo.Getir(x => x.Ad == "Ali").AktifMi);
            // Active queries leave Ali out, while TumKayitlar and Ara still see both rows: a count
            // of 2, with one of them surnamed Veli.
            Assert.Equal(new[] { "Ayşe" }, repo.AktifTumKayitlar().Select(x => x.Ad));
            Assert.Empty(repo.AktifAra(x => x.Soyad == "Veli"));
            Assert.Equal(2, repo.TumKayitlar().Count);
            Assert.Single(repo.Ara(x => x.Soyad == "Veli"));
        }
    }

    public class ToolsTests
    {
        /// <summary>
        /// Basarili uses the same "Bilgi :" heading as Bilgi; only the colour differs.
        /// </summary>
        [Theory]
        [InlineData(Tools.MesajIcerik.Hata, "color:red", "<strong>Hata!</strong>")]
        [InlineData(Tools.MesajIcerik.Bilgi, "color:yellow", "<strong>Bilgi :</strong>")]
        [InlineData(Tools.MesajIcerik.Basarili, "color:green", "<strong>Bilgi :</strong>")]
        public void KullaniciMesajYaz_renk_ve_baslikla_sarar(Tools.MesajIcerik icerik, string renk, string baslik)
        {
            var mesaj = Tools.KullaniciMesajYaz("metin", icerik);

            Assert.Contains(renk, mesaj);
            Assert.Contains(baslik + " metin</div>", mesaj);
        }
    }
}
