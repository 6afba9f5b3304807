using System;
using System.IO;
using System.Web;

/// <summary>
/// This class shows an error inside the site's error-template.
/// </summary>
public class ErrorHTML
{
	// puts the error in place of the template's marker and writes the page out...
	public static void UseErrorTemplate(string templateFile, string error)
	{
		HttpContext context = HttpContext.Current;
		string template = File.ReadAllText(context.Server.MapPath(templateFile));
		context.Response.Write(template.Replace("<!--ERROR-->", error));
	}
}
