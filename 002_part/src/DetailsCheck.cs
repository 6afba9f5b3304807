using System;
using System.Configuration;
using System.Web.UI;

/// <summary>
/// This class checks the user's details before the sign-up.
/// </summary>
public class DetailsCheck
{
	// shows the error-template with a line for each bad detail and returns false when any is bad...
	public static bool PreSignupValueCheck(Page page, User user)
	{
		string sError = "";
		if(!TextValidation.Validate_Username(user.Username))
			sError = sError + "<BR>Invalid Username";
		if(!TextValidation.Validate_Password(user.Password))
			sError = sError + "<BR>Invalid Password";
		if(!TextValidation.Validate_Email(user.EmailAddress))
			sError = sError + "<BR>Invalid Email Address";
		if(!TextValidation.Validate_Name(user.FirstName))
			sError = sError + "<BR>Invalid First Name";
		if(!TextValidation.Validate_Name(user.LastName))
			sError = sError + "<BR>Invalid Last Name";
		if(!TextValidation.Validate_Address(user.Address1))
			sError = sError + "<BR>Invalid Address";
		if(!TextValidation.Validate_Date(user.BirthDate))
			sError = sError + "<BR>Invalid Birth Date";
		if(!TextValidation.Validate_Telnum(user.Telnumber))
			sError = sError + "<BR>Invalid Telephone Number";
		if(sError == "")
			return true;
		page.Visible = false;
		ErrorHTML.UseErrorTemplate(ConfigurationSettings.AppSettings["errortemplate"], sError);
		return false;
	}
}
