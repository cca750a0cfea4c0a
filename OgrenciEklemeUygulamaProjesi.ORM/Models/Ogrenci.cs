/*
 * A student row holding name, surname and age, plus the active flag that deletion clears.
 */
namespace OgrenciEklemeUygulamaProjesi.ORM.Models
{
    public class Ogrenci : IAktifMi
    {
        public int ID { get; set; }
        public string Ad { get; set; }
        public string Soyad { get; set; }
        public short Yas { get; set; }
        public bool AktifMi { get; set; }
    }
}
