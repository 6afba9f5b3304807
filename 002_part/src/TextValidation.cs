/*
 * Static checks that accept or reject sign-up form text. Each Validate_ method returns false on
 * the first rule the input breaks. The username and password checks share one character-class
 * helper.
 */
using System;
using System.Configuration;
using System.Text.RegularExpressions;

public class TextValidation
{
	public TextValidation()
	{
	}

	public static bool Validate_Username(string input)
	{
		if(input == null)
			return false;
		if(input == "")
			return false;
		if(input.LastIndexOf(" ") != -1)
			return false;
		if(ContainsNonAlphaNumeric(input))
			return false;
		// A missing AllowNumberStart setting converts to false, so by default a name such as
		// "7abc" is rejected. Only a setting of "true" lets a leading digit through.
		if(!Convert.ToBoolean(ConfigurationSettings.AppSettings["AllowNumberStart"]))
			if(StartsWithNumber(input))
				return false;
		return true;
	}
	
	public static bool Validate_Password(string input)
	{
		if(input == null)
			return false;
		if(input == "")
			return false;
		if(input.LastIndexOf(" ") != -1)
			return false;
		if(ContainsNonAlphaNumeric(input))
			return false;
		return true;
	}

	public static bool Validate_Email(string input)
	{
		return Regex.IsMatch(input, @"^([\w-\.]+)@((\[[0-9]{1,3}\.[0-9]{1,3}\.[0-9]{1,3}\.)|(([\w-]+\.)+))([a-zA-Z]{2,4}|[0-9]{1,3})(\]?)$");
	}
	
	public static bool Validate_Address(string input)
	{
		if(input == null)
			return false;
		if(input == "")
			return false;
		if(input.StartsWith(" "))
			return false;
		// Only letters, digits, hyphens and whitespace are allowed, so "12 Main St." fails on its
		// period.
		Regex reg = new Regex("[^a-zA-Z0-9-\\s]");
		if(reg.IsMatch(input))
			return false;
		return true;		
	}
	
	public static bool Validate_Name(string input)
	{
		if(input == null)
			return false;
		if(input == "")
			return false;
		if(input.StartsWith(" "))
			return false;
		Regex reg = new Regex("[^a-zA-Z\\s-]");
		if(reg.IsMatch(input))
			return false;
		return true;
	}
	
	// format for date is MM/DD/YYYY or DD/MM/YYYY ... no significance to order ...
	// so ...only date validation...
	public static bool Validate_Date(string input)
	{
		// Each part is range-checked on its own, so "31/12/1999" and "12/31/1999" both pass.
		string[] dates = input.Split(new char[]{'/'});
		int range;

		if(dates.Length != 3)
			return false;
		
		range = ConvertToNumber(dates[0]);
		if(range < 1 || range > 31)
			return false;
		range = ConvertToNumber(dates[1]);
		if(range < 1 || range > 31)
			return false;
		range = ConvertToNumber(dates[2]);
		if(range < 1 || range > 3000)
			return false;

		return true;
	}
	
	public static bool Validate_Telnum(string input)
	{
		// An optional leading plus is followed by at least four digits, hyphens or spaces: "+1
		// 555" passes and "555" does not.
		Regex reg = new Regex("^[+]?[0-9- ]{4,}$");
		if(reg.IsMatch(input))
			return true;
		return false;
	}
	
	private static bool ContainsNonAlphaNumeric(string input)
	{
		Regex reg = new Regex("[^a-zA-Z0-9_-]");
		if(reg.IsMatch(input))
			return true;
		return false;
	}
	
	private static bool StartsWithNumber(string input)
	{
		Regex reg = new Regex("^[0-9]");
		if(reg.IsMatch(input))
			return true;
		return false;
	}
	
	private static int ConvertToNumber(string input)
	{
		try
		{
			// Any parse failure, such as "ab" or a value beyond int range, yields -1. That is
			// below every lower bound in Validate_Date, so such a part fails there.
			return int.Parse(input);
		}
		catch
		{
			return -1;
		}
	}
}
