// Stand-in for the GDataDB Google Sheets client (GDataDB.DatabaseClient, IDatabase and the
// Google.GData.Client types it names). No spreadsheet server is reachable here: a spreadsheet is a
// folder under the sheets folder and a worksheet is <worksheet>.csv in it, header row = the row
// type's property names. The sheets folder is the GAME_SHEETS_DIR environment variable, else the
// nearest stubs/sheets above the working or program folder.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using Google.GData.Client;

namespace Google.GData.Client
{
	public interface IService { }

	public class Query { }
}

namespace GDataDB
{
	public interface IDatabase
	{
		ITable<T> CreateTable<T>(string name) where T : new();
		ITable<T> GetTable<T>(string name) where T : new();
	}

	public class DatabaseClient : IDatabaseClient
	{
		/// <summary>
		/// Both tokens are ignored here, and both service properties give null, so no Google
		/// connection is ever made.
		/// </summary>
		public DatabaseClient(string refreshToken, string accessToken) { }

		public IService DocumentService { get { return null; } }

		public IService SpreadsheetService { get { return null; } }

		public static string SheetsFolder()
		{
			string dir = Environment.GetEnvironmentVariable("GAME_SHEETS_DIR");
			if (!string.IsNullOrEmpty(dir)) return dir;
			foreach (string start in new[] { Directory.GetCurrentDirectory(), AppContext.BaseDirectory })
				for (DirectoryInfo d = new DirectoryInfo(start); d != null; d = d.Parent)
					if (Directory.Exists(Path.Combine(d.FullName, "stubs", "sheets"))) return Path.Combine(d.FullName, "stubs", "sheets");
			return Path.Combine("stubs", "sheets");
		}

		public IDatabase CreateDatabase(string name)
		{
			Directory.CreateDirectory(Path.Combine(SheetsFolder(), name));
			return new Database(Path.Combine(SheetsFolder(), name));
		}

		public IDatabase GetDatabase(string name, ref string error)
		{
			string dir = Path.Combine(SheetsFolder(), name);
			if (!Directory.Exists(dir))
			{
				error = "spreadsheet not found: " + name;
				return null;
			}
			return new Database(dir);
		}
	}

	public class Database : IDatabase
	{
		string dir;

		public Database(string dir) { this.dir = dir; }

		public ITable<T> GetTable<T>(string name) where T : new()
		{
			string file = Path.Combine(dir, name + ".csv");
			return File.Exists(file) ? new Table<T>(file) : null;
		}

		/// <summary>A new worksheet holds only the header row.</summary>
		public ITable<T> CreateTable<T>(string name) where T : new()
		{
			string file = Path.Combine(dir, name + ".csv");
			File.WriteAllText(file, string.Join(",", typeof(T).GetProperties().Select(p => p.Name)) + "\n");
			return new Table<T>(file);
		}
	}

	public class Row<T> : IRow<T>
	{
		public T Element { get; set; }
		/// <summary>
		/// Update and Delete throw here, whereas the library writes the changed row back to the
		/// worksheet or removes it.
		/// </summary>
		public void Update() { throw new NotSupportedException("worksheets are read only here"); }
		public void Delete() { throw new NotSupportedException("worksheets are read only here"); }
	}

	public class Table<T> : ITable<T> where T : new()
	{
		string file;

		public Table(string file) { this.file = file; }

		/// <summary>Every row of the worksheet, cells converted to the property types.</summary>
		public IList<IRow<T>> FindAll()
		{
			List<List<string>> lines = Parse(File.ReadAllText(file, Encoding.UTF8));
			List<IRow<T>> rows = new List<IRow<T>>();
			if (lines.Count == 0) return rows;
			PropertyInfo[] props = lines[0].Select(h => typeof(T).GetProperty(h.Trim(), BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase)).ToArray();
			foreach (List<string> cells in lines.Skip(1))
			{
				if (cells.All(c => c.Length == 0)) continue;
				T e = new T();
				for (int i = 0; i < props.Length && i < cells.Count; i++)
				{
					if (props[i] == null) continue;
					Type pt = props[i].PropertyType;
					object v = pt == typeof(string) ? cells[i]
						: cells[i].Length == 0 ? Activator.CreateInstance(pt)
						: Convert.ChangeType(cells[i], pt, System.Globalization.CultureInfo.InvariantCulture);
					props[i].SetValue(e, v);
				}
				rows.Add(new Row<T> { Element = e });
			}
			return rows;
		}

		/// <summary>CSV with quoted cells ("" for a quote inside one).</summary>
		static List<List<string>> Parse(string text)
		{
			List<List<string>> lines = new List<List<string>>();
			List<string> cells = new List<string>();
			StringBuilder cell = new StringBuilder();
			bool quoted = false;
			for (int i = 0; i < text.Length; i++)
			{
				char ch = text[i];
				if (quoted)
				{
					if (ch == '"' && i + 1 < text.Length && text[i + 1] == '"') { cell.Append('"'); i++; }
					else if (ch == '"') quoted = false;
					else cell.Append(ch);
				}
				else if (ch == '"') quoted = true;
				else if (ch == ',') { cells.Add(cell.ToString()); cell.Clear(); }
				else if (ch == '\n')
				{
					cells.Add(cell.ToString()); cell.Clear();
					lines.Add(cells); cells = new List<string>();
				}
				else if (ch != '\r') cell.Append(ch);
			}
			if (cell.Length > 0 || cells.Count > 0) { cells.Add(cell.ToString()); lines.Add(cells); }
			return lines;
		}

		public void Delete() { throw new NotSupportedException(); }
		/// <summary>
		/// Adding rows, deleting the table and the query-string and structured finds all throw
		/// here, whereas the library appends rows, deletes the worksheet and runs these queries on
		/// it.
		/// </summary>
		public IRow<T> Add(T e) { throw new NotSupportedException(); }
		public IRow<T> Get(int rowNumber) { return FindAll()[rowNumber - 1]; }
		public IList<IRow<T>> FindAll(int start, int count) { return FindAll().Skip(start).Take(count).ToList(); }
		public IList<IRow<T>> Find(string query) { throw new NotSupportedException(); }
		public IList<IRow<T>> FindStructured(string query) { throw new NotSupportedException(); }
		public IList<IRow<T>> FindStructured(string query, int start, int count) { throw new NotSupportedException(); }
		public IList<IRow<T>> Find(Query q) { throw new NotSupportedException(); }
		public Uri GetFeedUrl() { return new Uri(Path.GetFullPath(file)); }
	}
}
