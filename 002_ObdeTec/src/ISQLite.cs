/*
 * Contract for getting a SQLite connection with a ref flag and deleting a named database.
 */
using SQLite;

namespace ObdeTec
{
	public interface ISQLite {
		SQLiteConnection GetConnection(ref bool existing);
		bool DeleteDB(string dbname);
	}

	
}
