using System;
using System.Collections;
using System.Collections.Generic;
using LitJson;
using UnityEngine;

namespace jalriNor.Datas.Sqlites.Orm
{
    /// <summary>
    /// Brings a model's tables in line with the game's data files: for each data class the JSON
    /// array in Resources "Config/&lt;class name&gt;" (keys = field names). A missing table is
    /// created and filled. For rows already in an existing table only the Upgrade columns are
    /// taken from the file, so player progress keeps its saved value; rows new in the file are
    /// inserted; rows only in the database stay.
    /// </summary>
    public abstract class Generator
    {
        /// <summary>
        /// The data classes, one table each.
        /// </summary>
        protected abstract Type[] GetDataTypes();

        public void Generate(SqliteOrmModel model)
        {
            foreach (Type type in GetDataTypes())
            {
                if (!model.IsTableExist(type))
                    model.CreateTable(type);
                foreach (object row in LoadRows(type))
                {
                    if (!model.Upgrade(row))
                        model.Insert(row);
                }
            }
        }

        private static IList LoadRows(Type type)
        {
            TextAsset file = Resources.Load<TextAsset>("Config/" + type.Name);
            if (file == null)
                throw new InvalidOperationException("Missing data file Resources/Config/" + type.Name);
            return (IList)JsonMapper.ToObject(file.text, typeof(List<>).MakeGenericType(type));
        }
    }
}
