/*
 * Web Forms page for managing student records: it lists the active records in a list box, loads a
 * selected record into the text boxes, and adds, updates or deletes records through the
 * repository. The repository is created anew for every request in Page_Load, and its Context is
 * released in Page_Unload. The selected record's ID is kept in Session["id"]. That value decides
 * whether the save button inserts or updates, and whether delete has a target. Temizle resets it
 * to null. After each successful change, the handlers clear the form and rebuild the list
 * themselves.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using OgrenciEklemeUygulamaProjesi.Repository;
using OgrenciEklemeUygulamaProjesi.ORM.Models;


namespace OgrenciEklemeUygulamaProjesi.UI
{
    public class Default : System.Web.UI.Page
    {
        /// <summary>
        /// Created in Page_Load, which runs before the control event handlers in the page
        /// lifecycle, so every handler and helper below can use it.
        /// </summary>
        private OgrenciRepository _ogrenciRepository;

        protected HtmlForm form1;
        protected TextBox txtAdi;
        protected RequiredFieldValidator RequiredFieldValidatorAdi;
        protected ListBox lbxOgrenciler;
        protected TextBox txtSoyadi;
        protected RequiredFieldValidator RequiredFieldValidatorSoyadi;
        protected TextBox txtYas;
        protected RequiredFieldValidator RequiredFieldValidatorYas;
        protected Button btnYeni;
        protected Button btnSil;
        protected Button btnKaydet;
        protected Button btnIptal;
        protected Literal ltrMesaj;

        protected void Page_Load(object sender, EventArgs e)
        {
            _ogrenciRepository = new OgrenciRepository();

            // sayfa her yüklendiğinde...sayfa geri gönderimlerinde çalışmayacak.. Veri hatalarını almamak için!!!
            if (IsPostBack)
                return; 
            
                // Only the first request fills the list here; on postbacks the add, update and
                // delete handlers rebuild it after they change data.
                OgrenciListele();
                     
        }

        // The request's context is released once the page is done with it.
        protected void Page_Unload(object sender, EventArgs e)
        {
            _ogrenciRepository.Context.Dispose();
        }

        //-----------------Dönüşsüz metotlar-----------------
        public void OgrenciListele()
        {
            // Clearing first keeps repeated calls after each change from adding duplicate entries.
            lbxOgrenciler.Items.Clear();
            foreach (var ogrenci in _ogrenciRepository.AktifTumKayitlar())
            {
                // The text reads like "Ali Veli - 20", while the value holds the ID as a string,
                // which SeciliOgrenci later parses back with Convert.ToInt32.
                lbxOgrenciler.Items.Add(new ListItem(ogrenci.Ad+" "+ ogrenci.Soyad +" - "+ ogrenci.Yas, ogrenci.ID.ToString()));
            }
        }
        
        // ---------------------- Klik olunca gelen bilgi ---------------------
        public void SeciliOgrenci()
        {

            // Every selected item is handled in turn; if more than one were selected, the last one
            // processed would overwrite Session["id"] and the text boxes.
            foreach (ListItem ogrenci in lbxOgrenciler.Items)
            {
                if (ogrenci.Selected)
                {
                    var id = Convert.ToInt32(ogrenci.Value);
                     Session["id"] = id;
                    
                    // The result is used directly, so a record that can no longer be found raises
                    // an exception here, and no handler catches it.
                    var ogr = _ogrenciRepository.Getir(x => x.ID == id);
                    
                    txtAdi.Text = ogr.Ad;
                    txtSoyadi.Text = ogr.Soyad;
                    txtYas.Text = ogr.Yas.ToString();

                    // The caption only signals update mode to the user; btnKaydet_Click decides
                    // between insert and update from Session["id"], not from this text.
                    btnKaydet.Text = "Güncelle";
                    ltrMesaj.Text = string.Empty;
                    btnIptal.Visible = true;

                }
            }
        }
        // sayfa boşaltma
        public void Temizle()
        {
            txtAdi.Text = string.Empty;
            txtSoyadi.Text = string.Empty;
            txtYas.Text = string.Empty;
            
            //--------------------------------------SESSION
            Session["id"] = null;
            
            // Restores insert mode: with Session["id"] null, the next save creates a new record.
            btnKaydet.Text = "Kaydet";

            btnIptal.Visible = false;

            // Deselecting stops the list from showing a record that the form no longer refers to.
            foreach (ListItem ogrenci in lbxOgrenciler.Items)
            {
                if (ogrenci.Selected)
                {
                    ogrenci.Selected = false;
                }
            }
        }

        protected void btnKaydet_Click(object sender, EventArgs e)
        {
            // A null Session["id"] means no record is selected, so a new student is inserted;
            // otherwise the selected record is updated.
            if (Session["id"]==null) // metot click olarak tetiklenecek
            {
            
                try
                {
                        var ogrenci = new Ogrenci();
                        ogrenci.Ad = txtAdi.Text;
                        ogrenci.Soyad = txtSoyadi.Text;
                        // Convert.ToInt16 throws on empty or non-numeric text, or on values
                        // outside -32768..32767 (e.g. "40000"); the catch below turns this into an
                        // error message and leaves the form as it is.
                        ogrenci.Yas = Convert.ToInt16(txtYas.Text);

                        _ogrenciRepository.Ekle(ogrenci);

                        Temizle();
                        OgrenciListele();

                        ltrMesaj.Text = Tools.KullaniciMesajYaz("İşleminiz Başarılı Bir Şekilde Eklenmiştir",
                            Tools.MesajIcerik.Basarili);
                }
                catch (Exception er)
                {
                    ltrMesaj.Text = Tools.KullaniciMesajYaz(er.Message, Tools.MesajIcerik.Hata);
                }
                    
            }
            else // ============================Session==========güncelle-----------------
            {
                try
                {
                    // Session stores the ID as an object, so it is converted back to int before
                    // the lookup.
                    var id = Convert.ToInt32(Session["id"]);
                    var ogrenci = _ogrenciRepository.Getir(x => x.ID == id);

                    ogrenci.Ad = txtAdi.Text;
                    ogrenci.Soyad = txtSoyadi.Text;
                    ogrenci.Yas = Convert.ToInt16(txtYas.Text);

                    _ogrenciRepository.Duzenle(ogrenci);

                    Temizle();

                    OgrenciListele();
                    
                    ltrMesaj.Text = Tools.KullaniciMesajYaz("İşleminiz Başarılı Bir Şekilde Güncellenmiştir",
                        Tools.MesajIcerik.Basarili);
                }
                catch (Exception er)
                {
                    ltrMesaj.Text = Tools.KullaniciMesajYaz(er.Message, Tools.MesajIcerik.Hata);

                }
            }
        }

        protected void lbxOgrenciler_SelectedIndexChanged(object sender, EventArgs e)
        {
            SeciliOgrenci();
        }

        protected void btnYeni_Click(object sender, EventArgs e)
        {
            Temizle();
            // Temizle leaves the message alone, so starting a new entry clears it here.
            ltrMesaj.Text = string.Empty;

        }

        protected void btnSil_Click(object sender, EventArgs e)
        {
            try
            {
                // Without a selected record there is nothing to delete, so only an error message
                // is shown.
                if (Session["id"]==null) // hazır session var mı ?
                {
                    ltrMesaj.Text = Tools.KullaniciMesajYaz("Seçili olmayan kullanıcıyı silemezsiniz", Tools.MesajIcerik.Hata);
       
                }
                else
                {
                     var id = Convert.ToInt32(Session["id"]);
                     var ogrenci = _ogrenciRepository.Getir(x => x.ID == id);
                    _ogrenciRepository.Sil(ogrenci);

                    OgrenciListele();

                    Temizle();
                    ltrMesaj.Text = Tools.KullaniciMesajYaz("İşleminiz Başarılı Bir Şekilde Silinmiştir",
                            Tools.MesajIcerik.Basarili);
                }
            }
            catch (Exception er)
            {
                ltrMesaj.Text = Tools.KullaniciMesajYaz(er.Message, Tools.MesajIcerik.Hata);

            }
        }

        protected void btnIptal_Click(object sender, EventArgs e)
        {
            Temizle();
            btnIptal.Visible = false;
        }
    }
}
