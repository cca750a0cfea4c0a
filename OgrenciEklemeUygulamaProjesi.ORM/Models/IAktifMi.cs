namespace OgrenciEklemeUygulamaProjesi.ORM.Models
{
    /// <summary>
    /// Deleting only sets AktifMi to false; the repository lists active rows alone.
    /// </summary>
    public interface IAktifMi
    {
        bool AktifMi { get; set; }
    }
}
