/*
 * Implements the repository over an Entity Framework context that is created lazily and disposed
 * after every save, so each write runs in its own context. Activity comes from the IAktifMi flag:
 * adding sets it true, and deleting sets it false instead of removing the row.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Data.Entity;
using OgrenciEklemeUygulamaProjesi.ORM;
using OgrenciEklemeUygulamaProjesi.ORM.Models;

namespace OgrenciEklemeUygulamaProjesi.Repository
{
    public class RepositoryBase<T> : IRepository<T> where T : class
    {
        /// <summary>
        /// Null until first use and again after each Kaydet; the Context getter then builds a new
        /// one.
        /// </summary>
        TestContext _Context;

        public virtual TestContext Context {
            get {
                if (_Context == null) { _Context = new TestContext(); }
                return _Context;
            }
        }

        public IList<T> AktifTumKayitlar()
        {
            // Loads the whole set, then filters in memory; T must implement IAktifMi.
            return Context.Set<T>().ToList().Where(x => (x as IAktifMi).AktifMi == true).ToList();
        }

        public IList<T> TumKayitlar()
        {
            return Context.Set<T>().ToList();
        }
        
        public T Getir(Expression<Func<T,bool>>ara)
        {
            return Context.Set<T>().Where(ara).FirstOrDefault();
        }

        public IQueryable<T> Ara(Expression<Func<T,bool>>ara)
        {
            return Context.Set<T>().Where(ara);
        }

        public IQueryable<T> AktifAra(Expression<Func<T, bool>> ara)
        {
            // Filters objects that are already loaded, so ara runs in memory rather than as SQL.
            return Context.Set<T>().ToList().Where(x => (x as IAktifMi).AktifMi == true).AsQueryable().Where(ara);
        }

        public void Ekle(T entity)
        {
            (entity as IAktifMi).AktifMi= true;
            Context.Set<T>().Add(entity);
            Kaydet();
        }


        public virtual void Sil(T entity)
        {
            (entity as IAktifMi).AktifMi = false;
            Kaydet();
        }

        public void Duzenle(T entity)
        {
            Context.Entry(entity).State = System.Data.Entity.EntityState.Modified;
            Kaydet();
        }

        public void Kaydet()
        {
            Context.SaveChanges();
            Context.Dispose();
            _Context = null;          
        }

        
    }

    public class OgrenciRepository : RepositoryBase<Ogrenci>
    {
    }
}
