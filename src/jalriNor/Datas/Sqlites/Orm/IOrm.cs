/*
 * Contract for an object-relational layer over a database connection. It covers opening and
 * closing the connection, checking, creating and dropping tables, and inserting, bulk inserting,
 * updating, inserting or updating, deleting and selecting rows. Most operations are generic
 * overloads over class types; table checks, creation, bulk insert and select-all also have
 * Type-based forms.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace jalriNor.Datas.Sqlites.Orm
{
    public interface IOrm
    {
        void OpenConnection(string connectionString);
        void CloseConnection();
        bool IsTableExist<T>(T t) where T : class;
        bool IsTableExist<T>() where T : class;
        bool IsTableExist(Type type);
        void CreateTable<T>() where T : class;
        void CreateTable<T>(T t) where T : class;
        void CreateTable(Type type);
        void DropTable<T>() where T : class;
        void Insert<T>(T t) where T : class;
        void BulkInsert<T>(List<T> list) where T : class;
        void BulkInsert(IList list, Type type);
        void Delete<T>(T t) where T : class;
        void DeleteAll<T>() where T : class;
        void Update<T>(T t) where T : class;
        void InsertOrUpdate<T>(T t) where T : class;
        List<T> SelectAll<T>() where T : class;
        IList SelectAll(Type type);
    }
}
