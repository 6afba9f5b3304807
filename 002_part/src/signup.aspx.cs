using System;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Configuration;

/// <summary>
/// This class Handles the user-sign up functionality.
/// </summary>
public class signup : System.Web.UI.Page
{
    protected System.Web.UI.HtmlControls.HtmlInputText Username;
    protected System.Web.UI.HtmlControls.HtmlInputText Password1;
    protected System.Web.UI.HtmlControls.HtmlInputText Password2;
    protected System.Web.UI.HtmlControls.HtmlInputText EmailAddress;
    protected System.Web.UI.HtmlControls.HtmlInputText FirstName;
    protected System.Web.UI.HtmlControls.HtmlInputText LastName;
    protected System.Web.UI.HtmlControls.HtmlInputText Address1;
    protected System.Web.UI.HtmlControls.HtmlInputText Address2;
    protected System.Web.UI.HtmlControls.HtmlInputText City;
    protected System.Web.UI.HtmlControls.HtmlInputText State;
    protected System.Web.UI.HtmlControls.HtmlInputText Zip;
    protected System.Web.UI.HtmlControls.HtmlInputText TelNumber;
    protected System.Web.UI.HtmlControls.HtmlInputRadioButton GenderM;
    protected System.Web.UI.HtmlControls.HtmlInputRadioButton GenderF;
    protected System.Web.UI.HtmlControls.HtmlInputText BirthDate;
    protected System.Web.UI.HtmlControls.HtmlInputCheckBox Optin1;
    protected System.Web.UI.HtmlControls.HtmlInputCheckBox Optin2;
    protected System.Web.UI.HtmlControls.HtmlInputCheckBox Optin3;
    protected System.Web.UI.HtmlControls.HtmlInputButton SignupButton;

    // The underlying DB...
    private DatabaseAccess db;

    // Page Loading event...
    private void Page_Load(object sender, System.EventArgs e)
    {
    }

    // Initialization events...
    protected override void OnInit(EventArgs e)
    {
        InitializeComponent();
        base.OnInit(e);
    }

    // Initialize the components of the page...
    private void InitializeComponent()
    {
        this.SignupButton.ServerClick += new System.EventHandler(this.SignupEvent);
        this.Load += new System.EventHandler(this.Page_Load);
    }

    // The main event that signs-up the user...
    private void SignupEvent(object sender, EventArgs e)
    {
		// Open DB connection...
        db = new DatabaseAccess(ConfigurationSettings.AppSettings["userDBFile"]);
		db.Open();
		try
		{
			// update the error message if needed...
			string sError = "";
			// see if we have error...
			bool bFailedLogin = false;
			// Check to see if this user already exists...
			if(TextValidation.Validate_Username(this.Username.Value))
			{
				if(db.UsernameTaken(this.Username.Value))
				{
					sError = sError + "<BR>User already Exists";
					bFailedLogin = true;
				}
			}
			// capture the information into a user object...
			User user = new User();
			user.Username = this.Username.Value;
			user.Password = this.Password1.Value;
			user.SetNames(this.FirstName.Value, this.LastName.Value);
			user.SetAddress(this.Address1.Value, this.Address2.Value,this.City.Value,this.State.Value,this.Zip.Value,Request.Form.Get("Country"));
			user.EmailAddress = this.EmailAddress.Value;
			user.Telnumber = this.TelNumber.Value;
		
			// getting the gender information into the db...
			if(GenderM.Checked)
				user.Gender = "male";
			else
				user.Gender = "female";
		
			// get the birthday value...
			user.BirthDate = this.BirthDate.Value;
			// get the optin options..
			user.SetOptins(this.Optin1.Checked, this.Optin2.Checked, this.Optin3.Checked);

			// -------------------------------
			// make sure all data is compliant
			// -------------------------------
			if(!DetailsCheck.PreSignupValueCheck(this.Page, user))
			{
				// Close the DB connection...
				db.Close();
				// we are done1
				return;
			}
			// -------------------------------
		
			// -------------------------------
			// making sure password matches...
			// -------------------------------
			if(this.Password1.Value != this.Password2.Value)
			{
				sError = sError + "<BR>Passwords do not match";
				bFailedLogin = true;
			}
			// set info about optional stuff...
			user.DateCreated = System.DateTime.Now.ToString(); // today...
			user.LastAccessDate = "01/01/2000"; //default...
			user.AccessCount = 0;
			user.AccessRights = "user"; //default

			// process for the datain this page...
			if(bFailedLogin)
			{
				this.Page.Visible = false;
				// Use the error-template...
				ErrorHTML.UseErrorTemplate(ConfigurationSettings.AppSettings["errortemplate"],sError);   
				// Close the DB connection...
				db.Close();
				// we are done...
				return;
			}
		
			// add user to database...
			db.AddUsertoDB(user);
			// Enable the User Cookie...
			Cookies.EnableCookie(user.Username);
			// Login the user...
			this.Session["UserLoggedIn"] = true;
			// Close the DB connection...
			db.Close();
			// redirect user to a secure page...
			Response.Redirect(ConfigurationSettings.AppSettings["securepage"]);
		}
		finally
		{
			// Close the DB connection...
			db.Close();
		}
    }
}
