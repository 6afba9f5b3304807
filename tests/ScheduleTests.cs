/*
 * Drives the public and admin schedule pages over HTTP through Browser against the shared Site.
 * Bookings are seeded straight into CarScheduling with Site.Sql, and the tests check both the
 * rendered HTML and the stored rows. Public-page tests check that visitors get the day view, edits
 * to non-recurring subjects only, no create or delete, and a shortened appointment menu. Admin
 * tests first sign up through SignupTests.SignUp, which ends on the admin page, and then create
 * appointments and delete a car through the grid. All tests share one database, so each one seeds
 * its own subjects or car ID.
 */
using System;
using Xunit;

[Collection("site")]
public class ScheduleTests
{
    const string Public = "/001_part/src/Default.aspx", Admin = "/001_part/src/AdminArea.aspx";
    static readonly string Today = DateTime.Today.ToString("yyyy-MM-dd");
    readonly Site site;

    public ScheduleTests(Site site) { this.site = site; }

    // Books a car from 09:00 to 10:00 today and returns the booking's ID.
    static string Book(string subject, string recurrenceInfo, int car = 1) => Site.Sql(
        "INSERT INTO CarScheduling (CarId, Subject, StartTime, EndTime, RecurrenceInfo) VALUES (" + car + ", '" + subject + "', '" +
        Today + " 09:00:00', '" + Today + " 10:00:00', " + recurrenceInfo + "); SELECT last_insert_rowid();");

    [Fact]
    public void PublicPageAnswersWithTheScheduler()
    {
        Assert.Contains("<div id=\"PublicScheduler\">", new Browser(site).Get(Public));
    }

    [Fact]
    public void DayViewListsTodaysBookingsAndKeepsTheDayAcrossPostbacks()
    {
        Book("Airport run", "NULL");
        Browser browser = new Browser(site);
        string page = browser.Get(Public);
        Assert.Contains("Airport run", page);
        // Posting the control's name with "next" acts like pressing its button. The heading moves
        // to tomorrow, where the 09:00 booking is absent, and "prev" must bring back today from
        // the view state that Post sends again from the page's hidden fields.
        page = browser.Post(Public, page, "PublicScheduler", "next");
        Assert.Contains("<h2>" + DateTime.Today.AddDays(1).ToString("yyyy-MM-dd") + "</h2>", page);
        Assert.DoesNotContain("Airport run", page);
        page = browser.Post(Public, page, "PublicScheduler", "prev");
        Assert.Contains("<h2>" + Today + "</h2>", page);
        Assert.Contains("Airport run", page);
    }

    [Fact]
    public void PublicPageOnlyEditsNonRecurringSubjects()
    {
        // The recurrence text is pasted into the SQL as a literal, so NULL gives a plain booking
        // and the quoted weekly rule gives a recurring one.
        string plain = Book("Plain trip", "NULL"), weekly = Book("Weekly trip", "'FREQ=WEEKLY'");
        Browser browser = new Browser(site);
        string page = browser.Get(Public);
        Assert.DoesNotContain("value=\"create\"", page);
        Assert.DoesNotContain("value=\"delete:", page);
        // An editable row gets an input named "subject" plus its ID, so the missing name shows
        // that the recurring booking has no editor.
        Assert.DoesNotContain("subject" + weekly, page);
        // Only the first save should change the stored row. The save on the recurring booking and
        // the delete on the plain one should leave their rows alone. Plain was booked first and
        // has the lower ID, so ORDER BY ID puts it on the first line of sqlite3's output.
        page = browser.Post(Public, page, "PublicScheduler", "save:" + plain, "PublicScheduler$subject" + plain, "Renamed trip");
        browser.Post(Public, page, "PublicScheduler", "save:" + weekly, "PublicScheduler$subject" + weekly, "Renamed");
        browser.Post(Public, page, "PublicScheduler", "delete:" + plain);
        Assert.Equal("Renamed trip\nWeekly trip", Site.Sql("SELECT Subject FROM CarScheduling WHERE ID IN (" + plain + ", " + weekly + ") ORDER BY ID"));
    }

    [Fact]
    public void PublicMenusLeaveOutLabelAsAndShowTimeAs()
    {
        Book("Menu trip", "NULL");
        // The trailing "<" requires that Delete is the last item left, so Label As and Show Time
        // As have both been removed.
        Assert.Contains("Menu: Open, Delete<", new Browser(site).Get(Public));
    }

    [Fact]
    public void AdministratorSeesTheKeyOfEachNewAppointment()
    {
        Browser browser = new Browser(site);
        string page = SignupTests.SignUp(browser, "admin");
        foreach (string subject in new[] { "First booking", "Second booking" })
        {
            page = browser.Post(Admin, page, "AdminScheduler", "create", "AdminScheduler$subject", subject, "AdminScheduler$car", "2",
                "AdminScheduler$start", Today + "T11:00", "AdminScheduler$end", Today + "T12:00");
            // The trailing "<" pins the whole number: if the stored ID were 12, a page showing
            // "Saved appointment 1" would not match.
            Assert.Contains("Saved appointment " + Site.Sql("SELECT ID FROM CarScheduling WHERE Subject = '" + subject + "'") + "<", page);
        }
    }

    [Fact]
    public void DeletingACarRemovesItAndItsBookings()
    {
        Site.Sql("INSERT INTO Cars (ID, Model) VALUES (9, 'Old van')");
        Book("Van trip", "NULL", 9);
        Browser browser = new Browser(site);
        Assert.Contains("Van trip", SignupTests.SignUp(browser, "fleet"));
        // The grid's key is the car's ID, so "delete:9" targets the van seeded above.
        string page = browser.Post(Admin, browser.Get(Admin), "GridView1", "delete:9");
        Assert.DoesNotContain("Old van", page);
        Assert.DoesNotContain("Van trip", page);
        // sqlite3 joins columns with "|", so "0|0" means both the car row and its booking are
        // gone.
        Assert.Equal("0|0", Site.Sql("SELECT (SELECT COUNT(*) FROM Cars WHERE ID = 9), (SELECT COUNT(*) FROM CarScheduling WHERE CarId = 9)"));
    }
}
