/*
 * Runs end-to-end HTTP tests against the site, which one shared fixture starts with a shell script
 * on port 8095 and stops afterwards by killing the process tree. Post imitates an ASP.NET
 * postback: it scrapes the hidden double-underscore fields from a fresh page load, names the
 * control that raised the event and adds form values under the user-details control's prefix.
 * Options reduces a rendered drop-down to its comma-joined option values, starring selected ones,
 * so tests compare lists as short strings.
 */
using System.Diagnostics;
using System.Net;
using System.Text.RegularExpressions;
using Xunit;

public class SiteFixture : IDisposable
{
    public readonly HttpClient Client = new HttpClient { BaseAddress = new Uri("http://127.0.0.1:8095/") };
    /// <summary>
    /// The working directory climbs five levels from the test output folder, where start.sh is
    /// expected.
    /// </summary>
    readonly Process objSite = Process.Start(new ProcessStartInfo("bash", "start.sh") { WorkingDirectory = AppContext.BaseDirectory + "../../../../..", Environment = { ["PORT"] = "8095" } });

    public SiteFixture()
    {
        // Polls once a second for up to 180 tries; ContinueWith turns a failed request into false
        // instead of an exception.
        for (int i = 0; i < 180 && !Client.GetStringAsync("Default.aspx").ContinueWith(t => t.IsCompletedSuccessfully).Result; i++)
        {
            Thread.Sleep(1000);
        }
    }

    public void Dispose()
    {
        objSite.Kill(true);
    }
}

public class UserDetailsTests(SiteFixture objSite) : IClassFixture<SiteFixture>
{
    const string U = "ucUserDetails$";

    Task<string> Get(string strUrl) => objSite.Client.GetStringAsync(strUrl);

    async Task<string> Post(string strTarget, params string[] arrFields)
    {
        // Each Post starts from a fresh GET, so every postback begins from the initial page state;
        // values are HTML-decoded because the page attribute-encodes them.
        Dictionary<string, string> dicForm = Regex.Matches(await Get("Default.aspx"), "name=\"(__\\w+)\" id=\"\\w+\" value=\"(.*?)\"").ToDictionary(m => m.Groups[1].Value, m => WebUtility.HtmlDecode(m.Groups[2].Value));
        dicForm["__EVENTTARGET"] = strTarget;
        // Fields come as name, value pairs; an odd count makes the last read run past the end of
        // the array.
        for (int i = 0; i < arrFields.Length; i += 2)
        {
            dicForm[U + arrFields[i]] = arrFields[i + 1];
        }
        return await (await objSite.Client.PostAsync("Default.aspx", new FormUrlEncodedContent(dicForm))).Content.ReadAsStringAsync();
    }

    static string Options(string strHtml, string strList)
    {
        // Singleline lets the match span lines, and the first select whose attribute ends with the
        // list name is taken.
        string strSelect = Regex.Match(strHtml, strList + "\">(.*?)</select>", RegexOptions.Singleline).Groups[1].Value;
        // For example, a state list with KA selected gives -1,MH,*KA.
        return string.Join(",", Regex.Matches(strSelect, "(selected\\S* )?value=\"(.*?)\"").Select(m => (m.Groups[1].Success ? "*" : "") + m.Groups[2].Value));
    }

    [Fact]
    public async Task PageShowsStatesAndAllCities()
    {
        string strHtml = await Get("Default.aspx");
        Assert.Matches("Check Availability(.|\n)*-1\">-- Select State --<(.|\n)*-1\">-- Select City --<", strHtml);
        Assert.Equal("-1,MH,KA", Options(strHtml, "ddlState"));
        Assert.Equal("-1,MUM,PUN,BLR,MYS", Options(strHtml, "ddlCity"));
    }

    [Fact]
    public async Task RegistrationModeHidesLinkAndSetsFieldRules()
    {
        string strHtml = await Get("Default.aspx?mode=NUR");
        Assert.DoesNotContain("Check Availability", strHtml);
        Assert.Contains("maxlength=\"20\"", strHtml);
        Assert.Contains("return CheckMobileNoAvail();", strHtml);
    }

    [Fact]
    public async Task CheckAvailabilityAnswersTakenFreeAndEmptyIds()
    {
        // A padded lowercase id still counts as taken, and an empty post asks for an id.
        Assert.Contains("#c60303;\">User Id is not available<", await Post(U + "lnkCheckAvailability", "txtUserId", " rkumar "));
        Assert.Contains("#064aae;\">User Id is available<", await Post(U + "lnkCheckAvailability", "txtUserId", "newuser"));
        Assert.Contains("#c60303;\">Please enter User Id<", await Post(U + "lnkCheckAvailability"));
    }

    [Fact]
    public async Task PickingStateNarrowsCities()
    {
        Assert.Equal("-1,BLR,MYS", Options(await Post(U + "ddlState", "ddlState", "KA"), "ddlCity"));
    }

    [Fact]
    public async Task PickingCityWithoutStateSelectsItsState()
    {
        // Choosing a city while no state is set selects its state and narrows the city list to
        // that state.
        string strHtml = await Post(U + "ddlCity", "ddlState", "-1", "ddlCity", "MYS");
        Assert.Equal("-1,MH,*KA", Options(strHtml, "ddlState"));
        Assert.Equal("-1,BLR,*MYS", Options(strHtml, "ddlCity"));
    }

    [Fact]
    public async Task SubmitListsEachBadField()
    {
        Assert.Contains("<li>First Name: letters only<br/><li>E-mail: not valid<br/><li>Mobile: 10 digits</ul>", await Post("btnSubmit", "txtFirstName", "J0hn", "txtEmail", "john@", "txtMobile", "98765"));
        Assert.DoesNotContain("<li>", await Post("btnSubmit", "txtUserId", "NEW", "txtFirstName", "John", "txtEmail", "j@x.in", "txtMobile", "9876500000"));
    }

    [Fact]
    public async Task UserIdLoadsRegisteredUserOnly()
    {
        string strHtml = await Get("Default.aspx?userId=RKUMAR");
        Assert.DoesNotMatch("\\$txtUserId|Check Availability", strHtml);
        Assert.Matches("RKUMAR<.*Rajesh.*Kumar.*15/08/1985.*12, MG Road<.*rajesh.kumar@example.com.*9876543210", strHtml.Replace("\n", ""));
        Assert.Equal("-1,*MH,KA", Options(strHtml, "ddlState"));
        Assert.Equal("-1,MUM,*PUN", Options(strHtml, "ddlCity"));
        // An unknown id leaves every list unselected.
        Assert.DoesNotContain("selected", await Get("Default.aspx?userId=NOBODY"));
    }

    [Fact]
    public async Task CheckAvailabilityEndpointAnswersUserIdAndMobileNo()
    {
        // The handler answers Status|Message as plain text.
        Assert.Equal("False|User Id is not available", await Get("CheckAvailability.ashx?userId=rkumar"));
        Assert.Equal("True|User Id is available", await Get("CheckAvailability.ashx?userId=newuser"));
        Assert.Equal("False|Mobile No is already registered", await Get("CheckAvailability.ashx?mobileNo=9876543210"));
    }
}
