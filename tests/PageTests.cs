/*
 * Drives the running web site end to end over HTTP and checks the HTML it returns. Site launches
 * start.sh with PORT set and polls Default.aspx until it answers. Through the class fixture, one
 * Site serves all PageTests and is killed afterwards. Tarayici keeps the last page's HTML and
 * builds each postback from it, so Ac must run before Gonder. Each test adds a student under a
 * unique name, selects that student in the list box by ID, and checks the form, the messages and
 * the list.
 */
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Text.RegularExpressions;
using System.Threading;
using Xunit;

namespace OgrenciEklemeUygulamaProjesi.Tests
{
    /// <summary>
    /// The site as the README's start script serves it, on a port of its own.
    /// </summary>
    public class Site : IDisposable
    {
        /// <summary>
        /// Four directory levels above the test binaries; start.sh, the site's database and the
        /// schema are all found from here.
        /// </summary>
        public static readonly string Kok = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../.."));
        const string Port = "18080";
        public const string Adres = "http://127.0.0.1:" + Port + "/";
        readonly Process _start;

        public Site()
        {
            var bilgi = new ProcessStartInfo("bash", Path.Combine(Kok, "start.sh")) { UseShellExecute = false };
            bilgi.EnvironmentVariables["PORT"] = Port;
            _start = Process.Start(bilgi);
            // Tries up to 120 times, one second apart; if the site never answers, the constructor
            // returns anyway and the tests fail on their own requests.
            for (var i = 0; i < 120; i++)
            {
                try { new Tarayici().Ac(); return; }
                catch (Exception) { Thread.Sleep(1000); }
            }
        }

        public void Dispose()
        {
            // Runs kill on the start script's process id and blocks until that command finishes.
            Process.Start("kill", _start.Id.ToString()).WaitForExit();
        }
    }

    /// <summary>
    /// Posts the page back as a browser does: hidden fields, text boxes and the picked item, plus what the call adds.
    /// </summary>
    public class Tarayici
    {
        /// <summary>
        /// Every call on this client is made synchronously through .Result, each allowed up to 60
        /// seconds.
        /// </summary>
        readonly HttpClient _http = new HttpClient { BaseAddress = new Uri(Site.Adres), Timeout = TimeSpan.FromSeconds(60) };
        /// <summary>
        /// HTML of the last response; Gonder reads its fields from here, so it must already hold a
        /// page.
        /// </summary>
        public string Sayfa;

        public string Ac()
        {
            return Sayfa = _http.GetStringAsync("Default.aspx").Result;
        }

        public string Gonder(params string[] alanlar)
        {
            // An empty __EVENTTARGET makes the post look like a button click; Sec overrides it to
            // raise the list box's postback instead.
            var form = new Dictionary<string, string> { ["__EVENTTARGET"] = "" };
            // Copies hidden ASP.NET fields such as the view state; the pattern only matches when
            // name, id and value appear in that order.
            foreach (Match m in Regex.Matches(Sayfa, "name=\"(__\\w+)\" id=\"\\w+\" value=\"([^\"]*)\""))
                form[m.Groups[1].Value] = WebUtility.HtmlDecode(m.Groups[2].Value);
            // A text box with no value attribute leaves group 1 unmatched, so it posts as an empty
            // string.
            foreach (Match m in Regex.Matches(Sayfa, "type=\"text\" (?:value=\"([^\"]*)\" )?name=\"(\\w+)\""))
                form[m.Groups[2].Value] = WebUtility.HtmlDecode(m.Groups[1].Value);
            // Re-posts the selected list item so the server still sees the current selection; only
            // the first selected option is taken.
            var secili = Regex.Match(Sayfa, "<option selected=\"selected\" value=\"(\\d+)\"");
            if (secili.Success) form["lbxOgrenciler"] = secili.Groups[1].Value;
            // Arguments come in name/value pairs and override parsed fields, e.g. ("btnSil",
            // "Sil") sets form["btnSil"] = "Sil"; an odd count throws on i + 1.
            for (var i = 0; i < alanlar.Length; i += 2) form[alanlar[i]] = alanlar[i + 1];
            return Sayfa = _http.PostAsync("Default.aspx", new FormUrlEncodedContent(form)).Result.Content.ReadAsStringAsync().Result;
        }
    }

    public class PageTests : IClassFixture<Site>
    {
        /// <summary>
        /// "Ad" plus ten hex digits, new for each test instance, so each test can find its own row
        /// in the shared database.
        /// </summary>
        readonly string _ad = "Ad" + Guid.NewGuid().ToString("N").Substring(0, 10);
        readonly Tarayici _tarayici = new Tarayici();

        /// <summary>
        /// Loads a fresh page, then saves a student named _ad, surname Veli, age 20.
        /// </summary>
        string Ekle()
        {
            _tarayici.Ac();
            return _tarayici.Gonder("txtAdi", _ad, "txtSoyadi", "Veli", "txtYas", "20", "btnKaydet", "Kaydet");
        }

        Tarayici Secili()
        {
            Ekle();
            return Sec();
        }

        Tarayici Sec()
        {
            // Reads the option value (the student ID) whose text starts with _ad; if none matches,
            // id is empty.
            var id = Regex.Match(_tarayici.Sayfa, "value=\"(\\d+)\">" + _ad).Groups[1].Value;
            _tarayici.Gonder("__EVENTTARGET", "lbxOgrenciler", "lbxOgrenciler", id);
            return _tarayici;
        }

        /// <summary>
        /// An empty form shows text boxes without a value attribute, the Kaydet button, and no
        /// İptal button.
        /// </summary>
        static void FormBos(string sayfa)
        {
            Assert.Contains("<input type=\"text\" name=\"txtAdi\"", sayfa);
            Assert.Contains("<input type=\"text\" name=\"txtYas\"", sayfa);
            Assert.Contains("value=\"Kaydet\"", sayfa);
            Assert.DoesNotContain("btnIptal", sayfa);
        }

        [Fact]
        public void Sayfa_aktif_ogrencileri_ad_soyad_yas_olarak_ID_ile_listeler()
        {
            long id;
            // Writes straight into the site's SQLite file, bypassing the UI, so the test checks
            // that the page lists rows it did not add itself.
            using (var baglanti = new SQLiteConnection("data source=" + Path.Combine(Site.Kok, "OgrenciEklemeUygulamaProjesi.UI/App_Data/Ogrenci.db")))
            using (var komut = new SQLiteCommand("INSERT INTO Ogrencis (Ad, Soyad, Yas, AktifMi) VALUES (@ad, 'Veli', 30, 1); SELECT last_insert_rowid();", baglanti))
            {
                baglanti.Open();
                komut.Parameters.AddWithValue("@ad", _ad);
                id = (long)komut.ExecuteScalar();
            }

            // Each option is rendered as "Ad Soyad - Yas" with the row ID as its value.
            Assert.Contains("<option value=\"" + id + "\">" + _ad + " Veli - 30</option>", _tarayici.Ac());
        }

        [Fact]
        public void Kaydet_yeni_ogrenciyi_ekler_sayi_olmayan_yasta_hata_verir()
        {
            var sayfa = Ekle();
            Assert.Contains("İşleminiz Başarılı Bir Şekilde Eklenmiştir", sayfa);
            Assert.Contains(">" + _ad + " Veli - 20</option>", sayfa);

            // Posts from the page the first save returned, with an age that is not a number.
            sayfa = _tarayici.Gonder("txtAdi", _ad + "x", "txtSoyadi", "Veli", "txtYas", "abc", "btnKaydet", "Kaydet");
            Assert.Contains("<div style='color:red'> <strong>Hata!</strong>", sayfa);
            Assert.DoesNotContain(_ad + "x Veli", sayfa);
        }

        [Fact]
        public void Ogrenci_secilince_form_dolar_Guncelle_ve_Iptal_gorunur()
        {
            var sayfa = Secili().Sayfa;

            Assert.Contains("value=\"" + _ad + "\" name=\"txtAdi\"", sayfa);
            Assert.Contains("value=\"Veli\" name=\"txtSoyadi\"", sayfa);
            Assert.Contains("value=\"20\" name=\"txtYas\"", sayfa);
            Assert.Contains("value=\"Güncelle\" id=\"btnKaydet\"", sayfa);
            Assert.Contains("id=\"btnIptal\"", sayfa);
        }

        [Fact]
        public void Guncelle_secili_ogrenciyi_degistirir()
        {
            // The button value Güncelle is what the page shows once a student is selected.
            var sayfa = Secili().Gonder("txtAdi", _ad + "y", "txtSoyadi", "Kaya", "txtYas", "21", "btnKaydet", "Güncelle");

            Assert.Contains("İşleminiz Başarılı Bir Şekilde Güncellenmiştir", sayfa);
            Assert.Contains(">" + _ad + "y Kaya - 21</option>", sayfa);
            Assert.DoesNotContain(_ad + " Veli", sayfa);
        }

        [Fact]
        public void Sil_secili_ogrenciyi_listeden_kaldirir_secim_yoksa_hata_verir()
        {
            var sayfa = Secili().Gonder("btnSil", "Sil");
            Assert.Contains("İşleminiz Başarılı Bir Şekilde Silinmiştir", sayfa);
            Assert.DoesNotContain(_ad, sayfa);

            // Posts again from the page shown after the deletion, with no student selected in the
            // list.
            sayfa = _tarayici.Gonder("btnSil", "Sil");
            Assert.Contains("Seçili olmayan kullanıcıyı silemezsiniz", sayfa);
        }

        [Fact]
        public void Yeni_ve_Iptal_formu_bosaltir()
        {
            FormBos(Secili().Gonder("btnIptal", "İptal"));
            // Sec reselects the student from the page İptal returned, so Yeni is tested on a
            // filled form.
            FormBos(Sec().Gonder("btnYeni", "Yeni"));
        }
    }
}
