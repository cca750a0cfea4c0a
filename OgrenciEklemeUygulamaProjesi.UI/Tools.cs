/*
 * Builds the HTML snippets that Default writes into its message Literal, one colored style for
 * each message kind.
 */
namespace OgrenciEklemeUygulamaProjesi.UI
{
    public class Tools
    {
        public enum MesajIcerik
        {
            Hata,
            Bilgi,
            Basarili
        }
        public static string KullaniciMesajYaz(string msj, MesajIcerik icerik)

        {
            switch (icerik)
            {
                case MesajIcerik.Hata:
                    return "<div style='color:red'> <strong>Hata!</strong> " + msj + "</div>";
                case MesajIcerik.Bilgi:
                    return "<div style='color:yellow'><strong>Bilgi :</strong> " + msj + "</div>";
                case MesajIcerik.Basarili:
                    // Success messages use green but reuse the "Bilgi :" label of the info kind.
                    return "<div style='color:green' style='float: left'><strong>Bilgi :</strong> " + msj + "</div>";

            }
            // Reached only for a value outside the three named members, e.g. a cast integer.
            return null;
        }

    }
}
