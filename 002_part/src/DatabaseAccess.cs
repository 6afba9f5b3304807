using System;
using System.Data.OleDb;

/// <summary>
/// This class gives access to the user database.
/// </summary>
public class DatabaseAccess
{
	// The connection to the DB...
	private OleDbConnection connection;

	public DatabaseAccess(string dbFile)
	{
		connection = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + dbFile);
	}

	public void Open()
	{
		connection.Open();
	}

	public void Close()
	{
		connection.Close();
	}

	// true when a user with this name is stored already...
	public bool UsernameTaken(string username)
	{
		OleDbCommand command = new OleDbCommand("SELECT COUNT(*) FROM Users WHERE Username = ?", connection);
		command.Parameters.AddWithValue("Username", username);
		return Convert.ToInt32(command.ExecuteScalar()) > 0;
	}

	// stores every field of the user... OleDb parameters are positional, in the order of the table's columns
	public void AddUsertoDB(User user)
	{
		OleDbCommand command = new OleDbCommand("INSERT INTO Users VALUES (?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?)", connection);
		object[] values = {user.Username, user.Password, user.EmailAddress, user.FirstName, user.LastName,
			user.Address1, user.Address2, user.City, user.StateProvince, user.Zipcode, user.Country, user.Telnumber, user.Gender, user.BirthDate, user.Optin1, user.Optin2, user.Optin3,
			user.DateCreated, user.LastAccessDate, user.AccessCount, user.AccessRights};
		for(int i = 0; i < values.Length; i++)
			command.Parameters.AddWithValue("Value" + i, values[i]);
		command.ExecuteNonQuery();
	}
}
