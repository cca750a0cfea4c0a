/*
 * Declares generic data access for a class type: listing active records, filtering by predicate
 * expressions, fetching one match, and adding, removing, editing and saving.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;

namespace OgrenciEklemeUygulamaProjesi.Repository
{
    public interface IRepository<T> where T : class
    {
        IList<T> AktifTumKayitlar();
        IQueryable<T> Ara(Expression<Func<T, bool>> ara);
        IQueryable<T> AktifAra(Expression<Func<T, bool>> ara);
        T Getir(Expression<Func<T, bool>> ara);

        void Ekle(T entity);
        void Sil(T entity);
        void Duzenle(T entity);
        void Kaydet();
    }
}
