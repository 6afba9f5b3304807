using System;
using System.Web;
using System.Web.Security;

/// <summary>
/// This class handles the cookie that remembers a signed-up user.
/// </summary>
public class Cookies
{
	private const string RememberCookie = "SecurityRemember";

	// writes a persistent cookie that holds an encrypted ticket for the user...
	public static void EnableCookie(string username)
	{
		FormsAuthenticationTicket ticket = new FormsAuthenticationTicket(username, true, 60 * 24 * 30);
		HttpCookie cookie = new HttpCookie(RememberCookie, FormsAuthentication.Encrypt(ticket));
		cookie.Expires = ticket.Expiration;
		HttpContext.Current.Response.Cookies.Add(cookie);
	}

	// true only when the request carries the cookie and it decrypts to an unexpired ticket...
	public static bool CheckRememberCookie()
	{
		HttpCookie cookie = HttpContext.Current.Request.Cookies[RememberCookie];
		if(cookie == null)
			return false;
		try
		{
			FormsAuthenticationTicket ticket = FormsAuthentication.Decrypt(cookie.Value);
			return ticket != null && !ticket.Expired;
		}
		catch
		{
			// a forged or altered value does not decrypt...
			return false;
		}
	}
}
