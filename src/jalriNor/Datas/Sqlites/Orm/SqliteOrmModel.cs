/*
 * Reads go through Table, which opens a connection and, once per path, checks the version and may
 * Build; writes change the cached object first, then run an upsert or delete. Each public call
 * opens and closes its own connection. Column lists live in a static map shared by every model,
 * while rows, path and the built flag belong to one instance. Table must run before Open, since
 * Table sets the path Open uses.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using jalriNor.Datas.Sqlites.Orm.Attributes;
using Microsoft.Data.Sqlite;
using UnityEngine;

namespace jalriNor.Datas.Sqlites.Orm
{
	/// <summary>
	/// SQLite tables of row classes: the table is the class name, the columns are its public fields
	/// and properties with a non-Ignore [Column]. The file GetDbName() under persistentDataPath (a new
	/// path drops the cache) is (re)built on first use when absent or when its stored version differs
	/// from the generator's:
	/// tables are created (missing columns added) and the seed's INSERT rows are merged in: new keys
	/// are added, Upgrade and added columns of known keys take the seed's values, the rest (player
	/// progress) stay as stored, and rows absent from the seed stay.
	/// A table is read once; every read returns the same object per key (insertion order), and
	/// InsertOrUpdate writes into that object.
	/// </summary>
	public abstract class SqliteOrmModel
	{
		/// <summary>
		/// Pairs a reflected field or property with its attribute; N is the member name in double
		/// quotes, as SQL identifiers take it.
		/// </summary>
		class Col
		{
			public MemberInfo m;
			public ColumnAttribute a;
			public Type T { get { return m is FieldInfo ? ((FieldInfo)m).FieldType : ((PropertyInfo)m).PropertyType; } }
			public string N { get { return "\"" + m.Name + "\""; } }
			public object Get(object o) { return m is FieldInfo ? ((FieldInfo)m).GetValue(o) : ((PropertyInfo)m).GetValue(o); }
			public void Set(object o, object v)
			{
				if (m is FieldInfo) ((FieldInfo)m).SetValue(o, v); else ((PropertyInfo)m).SetValue(o, v);
			}
		}

		/// <summary>
		/// Static, so every model and thread shares one column list per type.
		/// </summary>
		static readonly ConcurrentDictionary<Type, Col[]> columns = new ConcurrentDictionary<Type, Col[]>();
		readonly Dictionary<Type, OrderedDictionary<object, object>> cache = new Dictionary<Type, OrderedDictionary<object, object>>();
		string path;
		bool built;

		protected abstract string GetDbName();

		protected abstract Generator NewGenerator();

		public List<T> SelectAll<T>()
		{
			return Table(typeof(T)).Values.Cast<T>().ToList();
		}

		public void InsertOrUpdate<T>(T item)
		{
			Col[] cs = Cols(typeof(T));
			OrderedDictionary<object, object> rows = Table(typeof(T));
			object key = Key(typeof(T)).Get(item), old;
			// A new key caches the caller's object itself; a known key copies every column into
			// the cached object, so lists SelectAll returned earlier see the change.
			if (!rows.TryGetValue(key, out old)) rows.Add(key, item);
			else if (!ReferenceEquals(old, item)) foreach (Col c in cs) c.Set(old, c.Get(item));
			string names = string.Join(",", cs.Select(c => c.N));
			// One @pN per column in Cols order; on a key conflict every column takes the new
			// value.
			using (SqliteConnection db = Open())
				Exec(db, "INSERT INTO \"" + typeof(T).Name + "\"(" + names + ") VALUES(" + string.Join(",", cs.Select((c, i) => "@p" + i))
					+ ") ON CONFLICT(" + Key(typeof(T)).N + ") DO UPDATE SET " + string.Join(",", cs.Select(c => c.N + "=excluded." + c.N)),
					cs.Select(c => c.Get(item)).ToArray());
		}

		public void Delete<T>(T item)
		{
			object key = Key(typeof(T)).Get(item);
			// An absent key changes neither the cache nor the table.
			Table(typeof(T)).Remove(key);
			using (SqliteConnection db = Open())
				Exec(db, "DELETE FROM \"" + typeof(T).Name + "\" WHERE " + Key(typeof(T)).N + "=@p0", key);
		}

		OrderedDictionary<object, object> Table(Type t)
		{
			string p = Path.Combine(Application.persistentDataPath, GetDbName());
			// A changed persistentDataPath or GetDbName starts a fresh cache and a new version
			// check.
			if (p != path)
			{
				path = p;
				built = false;
				cache.Clear();
			}
			OrderedDictionary<object, object> rows;
			if (cache.TryGetValue(t, out rows)) return rows;
			rows = new OrderedDictionary<object, object>();
			Col[] cs = Cols(t);
			using (SqliteConnection db = Open())
			using (SqliteCommand cmd = db.CreateCommand())
			{
				cmd.CommandText = "SELECT " + string.Join(",", cs.Select(c => c.N)) + " FROM \"" + t.Name + "\" ORDER BY rowid";
				using (SqliteDataReader r = cmd.ExecuteReader())
					while (r.Read())
					{
						object o = Activator.CreateInstance(t);
						for (int i = 0; i < cs.Length; i++)
							if (!r.IsDBNull(i)) cs[i].Set(o, Convert.ChangeType(r.GetValue(i), cs[i].T, CultureInfo.InvariantCulture));
						// The key is read back from the converted object, so it has the member's
						// type and matches the keys InsertOrUpdate and Delete take from items.
						rows[Key(t).Get(o)] = o;
					}
			}
			cache[t] = rows;
			return rows;
		}

		SqliteConnection Open()
		{
			// Checked before opening, since opening creates a missing file.
			bool absent = !File.Exists(path);
			SqliteConnection db = new SqliteConnection(new SqliteConnectionStringBuilder { DataSource = path }.ToString());
			db.Open();
			if (!built || absent)
			{
				Generator g = NewGenerator();
				// A missing file is always built; otherwise the stored user_version is compared.
				// built is set only after Build returns, so a failed build is tried again on the
				// next Open.
				if (absent || Convert.ToInt32(Query(db, "PRAGMA user_version")[0]) != g.GetVersion()) Build(db, g);
				built = true;
			}
			return db;
		}

		void Build(SqliteConnection db, Generator g)
		{
			Type gt = g.GetType();
			Type[] types = gt.Assembly.GetTypes().Where(t => t.Namespace == gt.Namespace && t.IsClass && !t.IsAbstract && Cols(t).Length > 0).ToArray();
			string seed;
			using (StreamReader sr = new StreamReader(gt.Assembly.GetManifestResourceStream(Path.ChangeExtension(GetDbName(), ".sql"))))
				seed = sr.ReadToEnd();
			HashSet<string> added = new HashSet<string>();
			using (SqliteTransaction tr = db.BeginTransaction())
			{
				foreach (Type t in types)
				{
					string n = "\"" + t.Name + "\"";
					// string maps to TEXT, float and double to REAL, anything else to INTEGER,
					// e.g. "id" TEXT PRIMARY KEY,"damage" REAL.
					string def = string.Join(",", Cols(t).Select(c => c.N + (c.T == typeof(string) ? " TEXT" : c.T == typeof(float) || c.T == typeof(double) ? " REAL" : " INTEGER") + (c.a.IsPrimaryKey ? " PRIMARY KEY" : "")));
					Exec(db, "CREATE TABLE IF NOT EXISTS " + n + "(" + def + ")");
					List<object> have = Query(db, "SELECT name FROM pragma_table_info(@p0)", t.Name);
					// The i-th comma-separated definition belongs to the i-th column; each added
					// column is recorded as quoted table plus quoted column, e.g. "BallInfo""lv",
					// the form the merge looks up.
					foreach (string d in def.Split(',').Where((d, i) => !have.Contains(Cols(t)[i].m.Name)))
					{
						Exec(db, "ALTER TABLE " + n + " ADD COLUMN " + d);
						added.Add(n + d.Substring(0, d.IndexOf(' ')));
					}
					Exec(db, "CREATE TEMP TABLE " + n + "(" + def + ")");
				}
				// Unqualified names now find the temp tables, so the seed fills those.
				Exec(db, seed);
				foreach (Type t in types)
				{
					string n = "\"" + t.Name + "\"", pk = Key(t).N;
					// The key is never updated; an empty list skips the UPDATE.
					string up = string.Join(",", Cols(t).Where(c => (c.a.Upgrade || added.Contains(n + c.N)) && !c.a.IsPrimaryKey).Select(c => c.N));
					string all = string.Join(",", Cols(t).Select(c => c.N));
					if (up.Length > 0)
						Exec(db, "UPDATE main." + n + " SET (" + up + ")=(SELECT " + up + " FROM temp." + n + " s WHERE s." + pk + "=main." + n + "." + pk
							+ ") WHERE " + pk + " IN (SELECT " + pk + " FROM temp." + n + ")");
					Exec(db, "INSERT OR IGNORE INTO main." + n + "(" + all + ") SELECT " + all + " FROM temp." + n);
					Exec(db, "DROP TABLE temp." + n);
				}
				// Written inside the transaction, so a failure before Commit rolls it back with
				// the tables and leaves the stored version unchanged.
				Exec(db, "PRAGMA user_version=" + g.GetVersion());
				tr.Commit();
			}
		}

		static Col[] Cols(Type t)
		{
			return columns.GetOrAdd(t, k => k.GetMembers(BindingFlags.Public | BindingFlags.Instance).Where(m => m is FieldInfo || m is PropertyInfo)
				.Select(m => new Col { m = m, a = m.GetCustomAttribute<ColumnAttribute>() }).Where(c => c.a != null && !c.a.Ignore).ToArray());
		}

		static Col Key(Type t)
		{
			// First throws InvalidOperationException when a row class has no IsPrimaryKey column.
			return Cols(t).First(c => c.a.IsPrimaryKey);
		}

		static SqliteCommand Command(SqliteConnection db, string sql, object[] ps)
		{
			SqliteCommand cmd = db.CreateCommand();
			cmd.CommandText = sql;
			// Parameters are @p0, @p1 and so on by position; null binds as SQL NULL.
			for (int i = 0; i < ps.Length; i++) cmd.Parameters.AddWithValue("@p" + i, ps[i] ?? DBNull.Value);
			return cmd;
		}

		static void Exec(SqliteConnection db, string sql, params object[] ps)
		{
			using (SqliteCommand cmd = Command(db, sql, ps)) cmd.ExecuteNonQuery();
		}

		static List<object> Query(SqliteConnection db, string sql, params object[] ps)
		{
			List<object> list = new List<object>();
			using (SqliteCommand cmd = Command(db, sql, ps))
			using (SqliteDataReader r = cmd.ExecuteReader())
				while (r.Read()) list.Add(r.GetValue(0));
			return list;
		}
	}
}
