/*
 * Checks the sign-up page end to end through Browser and the shared Site. A valid form stores a
 * user and ends on the admin page. A taken name, mismatched passwords or invalid details bring the
 * error template and store nothing. The remember cookie on its own opens the admin page only while
 * it is unaltered. Each test passes SignUp only the fields it changes, and relies on Post letting
 * a later pair overwrite an earlier one.
 */
using System;
using System.Linq;
using System.Net;
using Xunit;

[Collection("site")]
public class SignupTests
{
    const string Signup = "/002_part/src/signup.aspx";
    readonly Site site;

    public SignupTests(Site site) { this.site = site; }

    // Signs up with valid details, less the changes given.
    public static string SignUp(Browser browser, string username, params string[] changes) =>
        browser.Post(Signup, browser.Get(Signup), new[] { "Username", username, "Password1", "secret1", "Password2", "secret1",
            "EmailAddress", "ann@example.com", "FirstName", "Ann", "LastName", "Lee", "Address1", "1 High Street", "Country", "Other",
            "TelNumber", "+44 113 496", "Gender", "GenderF", "BirthDate", "01/02/1990", "Optin2", "on", "SignupButton", "Sign up" }.Concat(changes).ToArray());

    /// <summary>
    /// Returns the row count as sqlite3 prints it, "0" or "1".
    /// </summary>
    static string Stored(string username) => Site.Sql("SELECT COUNT(*) FROM Users WHERE Username = '" + username + "'");

    [Fact]
    public void ValidSignupStoresTheUserAndOpensTheSecurePage()
    {
        Browser browser = new Browser(site);
        Assert.Contains("AdminScheduler", SignUp(browser, "ann"));
        Assert.Equal("/001_part/src/AdminArea.aspx", browser.Location);
        // Expects the posted GenderF to be stored as female, only the checked Optin2 as 1, a zero
        // access count and plain user rights.
        Assert.Equal("ann|Other|female|0|1|0|0|user", Site.Sql("SELECT Username, Country, Gender, Optin1, Optin2, Optin3, AccessCount, AccessRights FROM Users WHERE Username = 'ann'"));
    }

    [Fact]
    public void TakenUsernameOrDifferentPasswordsShowTheErrorTemplate()
    {
        SignUp(new Browser(site), "bob");
        Assert.Contains("User already Exists", SignUp(new Browser(site), "bob"));
        string page = SignUp(new Browser(site), "bea", "Password2", "secret2");
        Assert.Contains("Sign-up failed", page);
        Assert.Contains("Passwords do not match", page);
        Assert.Equal("1", Stored("bob"));
        Assert.Equal("0", Stored("bea"));
    }

    [Fact]
    public void BadDetailsAreNamedAndNotStored()
    {
        string page = SignUp(new Browser(site), "cy", "FirstName", "", "EmailAddress", "cy@");
        // DetailsCheck checks the email before the first name, so the lines appear in that order,
        // and the closing tag right after them shows that no other detail failed.
        Assert.Contains("<BR>Invalid Email Address<BR>Invalid First Name</p>", page);
        Assert.Equal("0", Stored("cy"));
    }

    [Fact]
    public void RememberCookieAloneOpensTheSecurePageUnlessAltered()
    {
        Browser first = new Browser(site), returning = new Browser(site), forger = new Browser(site);
        SignUp(first, "dee");
        Cookie remember = first.Cookies.GetCookies(new Uri(site.Url))["SecurityRemember"];
        // Only the name and value are copied into a fresh browser, so the page can only be reached
        // through the cookie check.
        returning.Cookies.Add(new Uri(site.Url), new Cookie(remember.Name, remember.Value));
        Assert.Contains("AdminScheduler", returning.Get("/001_part/src/AdminArea.aspx"));
        char[] altered = remember.Value.ToCharArray();
        // Flipping between A and B always changes the character, whatever it was.
        altered[10] = altered[10] == 'A' ? 'B' : 'A';
        forger.Cookies.Add(new Uri(site.Url), new Cookie(remember.Name, new string(altered)));
        forger.Get("/001_part/src/AdminArea.aspx");
        // Location is the path of the final request after redirects, so the altered cookie must be
        // sent back to sign-up.
        Assert.Equal(Signup, forger.Location);
    }
}
