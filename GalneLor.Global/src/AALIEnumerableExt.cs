/*
 * Converts a sequence of objects into a DataTable by reflection, one row per element. The column
 * schema comes from the runtime type of the first element: its public properties, then its public
 * fields, skipping a field named TABELLENNAME. That same member list is then used to fill the row
 * of every later element.
 */
using System;
using System.Data;
using System.Reflection;
using System.Collections.Generic;


using GalneLor.Resources;

namespace GalneLor.Global
{
    public static class AALIEnumerableExt
    {

        public static DataTable Ext_ToDataTable<T>(this IEnumerable<T> varlist)
        {
            DataTable dtRueckgabe = new();

            PropertyInfo[] propInfo = null;
            FieldInfo[] fldInfo = null;

            // A null sequence returns an empty table, and an empty sequence likewise gives a table
            // with no columns and no rows.
            if (varlist == null)
            {
                return dtRueckgabe;
            }
            else
            {
                foreach (T varRec in varlist)
                {

                    if (propInfo == null)
                    {
                        propInfo = varRec.GetType().GetProperties();

                        foreach (PropertyInfo pi in propInfo)
                        {
                            Type ColType = pi.PropertyType;

                            // DataColumn does not accept Nullable<T>, so the underlying type is
                            // used; for example, an int? property becomes an Int32 column.
                            if ((ColType.IsGenericType) && (ColType.GetGenericTypeDefinition() == typeof(Nullable<>)))
                            {
                                ColType = ColType.GetGenericArguments()[0];
                            }

                            dtRueckgabe.Columns.Add(new DataColumn(pi.Name, ColType));
                        }

                        fldInfo = varRec.GetType().GetFields();

                        foreach (FieldInfo fi in fldInfo)
                        {
                            if (fi.Name != "TABELLENNAME")
                            {
                                Type ColType = fi.FieldType;

                                if ((ColType.IsGenericType) && (ColType.GetGenericTypeDefinition() == typeof(Nullable<>)))
                                {
                                    ColType = ColType.GetGenericArguments()[0];
                                }

                                dtRueckgabe.Columns.Add(new DataColumn(fi.Name, ColType));
                            }
                        }
                    }

                    DataRow drRueckgabe = dtRueckgabe.NewRow();

                    if (propInfo != null)
                    {
                        foreach (PropertyInfo pi in propInfo)
                        {
                            // Null values are stored as DBNull.Value, which the unwrapped column
                            // type accepts; an int? property holding null gives DBNull in its
                            // Int32 column.
                            drRueckgabe[pi.Name] = pi.GetValue(varRec, null) ?? DBNull.Value;
                        }
                    }

                    if (fldInfo != null)
                    {
                        foreach (FieldInfo fi in fldInfo)
                        {
                            if (fi.Name != "TABELLENNAME")
                            {
                                drRueckgabe[fi.Name] = fi.GetValue(varRec) ?? DBNull.Value;
                            }
                        }
                    }

                    dtRueckgabe.Rows.Add(drRueckgabe);
                }
            }

            return dtRueckgabe;
        }
    }
}
