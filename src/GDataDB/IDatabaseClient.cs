/*
 * Declares the contracts for using spreadsheets as a database. A client creates or opens databases
 * by name. Tables of elements of type T can add, fetch, list and query rows, and each row wraps
 * one element that can be written back or deleted.
 */
using System;
using System.Collections.Generic;
using Google.GData.Client;

namespace GDataDB
{
    public interface IDatabaseClient
    {
        IService DocumentService { get; }
        IService SpreadsheetService { get; }
        IDatabase CreateDatabase(string name);
        /// <summary>
        /// Takes error by ref so an implementation can hand back a failure message alongside its
        /// result.
        /// </summary>
        IDatabase GetDatabase(string name, ref string error);
    }

    public interface IRow<T>
    {
        T Element { get; set; }
        void Update();
        void Delete();
    }

    public interface ITable<T>
    {
        void Delete();
        IRow<T> Add(T e);
        IRow<T> Get(int rowNumber);
        IList<IRow<T>> FindAll();
        IList<IRow<T>> FindAll(int start, int count);
        IList<IRow<T>> Find(string query);
        IList<IRow<T>> FindStructured(string query);
        IList<IRow<T>> FindStructured(string query, int start, int count);
        IList<IRow<T>> Find(Query q);
        Uri GetFeedUrl();
    }
}
