/*
 * Holds one user's sign-up record in memory. Grouped setters fill the login, name and address
 * fields, properties expose each field, and three opt-in flags live in a length-3 array. The Optin
 * properties index that array, so one of the SetOptins overloads has to run before they are read.
 * The sign-up page calls the boolean overload.
 */
using System;

public class User
{
	
	// Members of the class...
	private string username;
	private string password;
	private string emailaddress;
	private string firstname;
	private string lastname;
	private string address1;
	private string address2;
	private string city;
	private string stateprovince;
	private string zipcode;
	private string country;
	private string telnumber;
	private string gender;
	private string birthdate; // 2 char for day, 2 char for month & 4 char for year
	private bool[] optins; // Set to true if user wants to receive emails from US
	private string datecreated; 
	private string lastaccessdate;
	private int accesscount;
	private string accessrights;
	
	// sets the login params
	public void SetLogin(string user, string pass)
	{
		username = user;
		password = pass;
	}
	
	public void SetNames(string fname, string sname)
	{
		firstname = fname;
		lastname = sname;
	}
	
	public void SetAddress(string add1, string add2, string City, string province, string zip, string Country)
	{
		address1 = add1;
		address2 = add2;
		city = City;
		stateprovince = province;
		zipcode = zip;
		country = Country;
	}
	
	public void SetOptins(bool o1, bool o2, bool o3)
	{
		// Each call replaces the whole array, so earlier opt-in values are never merged. The new
		// length-3 array keeps Optin1 to Optin3 in range.
		optins = new bool[3];
		optins[0] = o1;
		optins[1] = o2;
		optins[2] = o3;
	}

	public void SetOptins(string o1, string o2, string o3)
	{
		optins = new bool[3];
		// Only the exact, case-sensitive text "yes" counts as opted in: "Yes" or "on" give false.
		// A null argument throws when Equals is called on it.
		optins[0] = o1.Equals("yes");
		optins[1] = o2.Equals("yes");
		optins[2] = o3.Equals("yes");
	}

    public string BirthDate
    {
        get { return birthdate; }
        set { birthdate = value; }
    }

	public string DateCreated
	{
		get { return datecreated;}
		set { datecreated = value;}
	}
	
	public string LastAccessDate
	{
		get { return lastaccessdate;}
		set { lastaccessdate = value;}
	}
	
	public int AccessCount
	{
		get { return accesscount;}
		set { accesscount = value;}
	}
	
	public string AccessRights
	{
		get { return accessrights;}
		set { accessrights = value;}
	}

    public string Gender
    {
        get { return gender; }
        set { gender = value; }
    }

    public string Telnumber
    {
        get { return telnumber; }
        set { telnumber = value; }
    }
    
    public string Country
    {
        get { return country; }
        set { country = value; }
    }
    
	public string Zipcode
    {
        get { return zipcode; }
        set { zipcode = value; }
    }
    
	public string StateProvince
    {
        get { return stateprovince; }
        set { stateprovince = value; }
    }
    
	public string City
    {
        get { return city; }
        set { city = value; }
    }

    public string Address2
    {
        get { return address2; }
        set { address2 = value; }
    }
    
	public string Address1
    {
        get { return address1; }
        set { address1 = value; }
    }

    public string LastName
    {
        get { return lastname; }
        set { lastname = value; }
    }
    
	public string FirstName
    {
        get { return firstname; }
        set { firstname = value; }
    }

    public string EmailAddress
    {
        get { return emailaddress; }
        set { emailaddress = value; }
    }

    public string Password
    {
        get { return password; }
        set { password = value; }
    }
    
	public bool PasswordCheck(string pass)
	{
		// This is an ordinal comparison of the stored password with the given one, so "Secret"
		// does not match "secret". A null stored password makes the call throw, so SetLogin or
		// Password must run first.
		return password.Equals(pass);
	}

    public string Username
    {
        get { return username; }
        set { username = value; }
    }
    
	public bool Optin1
	{
		// Reads index 0 of the array built by SetOptins. Before either overload runs, the array is
		// null and this getter throws.
		get { return optins[0];}
	}
		
	public bool Optin2
	{
		get { return optins[1];}
	}
	
	public bool Optin3
	{
		get { return optins[2];}
	}
}
