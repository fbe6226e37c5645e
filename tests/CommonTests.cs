/*
 * Tests for the Common and Controllers helpers: encryption round trips, ID-number validation and
 * adulthood, Config persistence, the daily error log, language lookup and free-port search. The
 * private IdNumber builder makes a valid 18-character number from a birthday and region, so each
 * ID test can change one part and keep the rest correct.
 */
using TorroFen.Common;
using TorroFen.Controllers;
using Xunit;

namespace TorroFen.Tests;

public class CommonTests
{
    [Fact]
    public void EncryptsHelperRoundTripsAndFailsToEmpty()
    {
        // Encrypt and Decrypt without a key must round-trip mixed Chinese and ASCII text
        // unchanged.
        Assert.Equal("节点 node-1", EncryptsHelper.Decrypt(EncryptsHelper.Encrypt("节点 node-1")));
        var sealedWithKey = EncryptsHelper.Encrypt("password", "user@example");
        Assert.Equal("password", EncryptsHelper.Decrypts(sealedWithKey, "user@example"));
        // Decrypts with the wrong key gives an empty string instead of throwing, as Decrypt does
        // below for text that is not Base64.
        Assert.Equal("", EncryptsHelper.Decrypts(sealedWithKey, "someone-else"));
        Assert.Equal("", EncryptsHelper.Decrypt("not base64!"));
    }

    /// <summary>
    /// Body is region, district 0101, yyyyMMdd birthday and sequence 123; the check character is
    /// the weighted digit sum mod 11 looked up in "10x98765432". For 1990-03-07 and region 11 the
    /// sum is 174, remainder 9, so the number ends in 3.
    /// </summary>
    private static string IdNumber(DateTime birthday, string region = "11")
    {
        var body = region + "0101" + birthday.ToString("yyyyMMdd") + "123";
        var weights = new[] { 7, 9, 10, 5, 8, 4, 2, 1, 6, 3, 7, 9, 10, 5, 8, 4, 2 };
        var sum = body.Select((c, i) => (c - '0') * weights[i]).Sum();
        return body + "10x98765432"[sum % 11];
    }

    [Fact]
    public void IdNumberChecksDigitRegionAndLength()
    {
        var good = IdNumber(new DateTime(1990, 3, 7));
        Assert.True(IDCardValidation.IDNumber(good));
        // Replaces the check character with one that surely differs: '0', or '1' if it was already
        // '0'.
        var wrongDigit = good[..17] + (good[17] == '0' ? '1' : '0');
        Assert.False(IDCardValidation.IDNumber(wrongDigit));
        // Region 99 gets its own correct check character, so this rejection rests on the region
        // alone.
        Assert.False(IDCardValidation.IDNumber(IdNumber(new DateTime(1990, 3, 7), "99")));
        // The 15-digit date is 19yy-MM-dd in every culture.
        Assert.True(IDCardValidation.IDNumber("110101900307123"));
        // Month 13 in the six-digit date 901307 is no date.
        Assert.False(IDCardValidation.IDNumber("110101901307123"));
        // Fourteen digits, neither the 15- nor the 18-digit form.
        Assert.False(IDCardValidation.IDNumber("11010119900307"));
    }

    [Fact]
    public void AdultFromTheEighteenthBirthday()
    {
        var eighteenToday = DateTime.Today.AddYears(-18);
        // Eighteen years ago today counts as adult; one day later does not, so the birthday itself
        // is inclusive.
        Assert.True(IDCardValidation.CheckIDCardIsAdult(IdNumber(eighteenToday)));
        Assert.False(IDCardValidation.CheckIDCardIsAdult(IdNumber(eighteenToday.AddDays(1))));
    }

    [Fact]
    public void ConfigSavesAndReadsBack()
    {
        // A new GUID folder each run, so no earlier saved file is read back.
        var folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString(), "TorroFen");
        var config = new Config(folder);
        config.Set("Ipv6AuTo", "Yes");
        config.Save();
        var reread = new Config(folder);
        Assert.Equal("Yes", reread.Get("Ipv6AuTo"));
        // A key that was never set reads back as null, not as an empty string.
        Assert.Null(reread.Get("BiZhi"));
    }

    [Fact]
    public void LogHelperWritesTheDaysLog()
    {
        var line = Guid.NewGuid().ToString();
        LogHelper.Error(line);
        // The log lives in log/log_yyyyMMdd.log under the base directory; the entry must carry the
        // marker ERROE and the written line.
        var log = Path.Combine(AppContext.BaseDirectory, "log", $"log_{DateTime.Now:yyyyMMdd}.log");
        Assert.Contains(File.ReadAllLines(log), x => x.Contains("ERROE") && x.Contains(line));
    }

    [Fact]
    public void LanguageManagerReadsLangResx()
    {
        Assert.Equal("开始加速", LanguageManager.Instance["Acceleration2"]);
    }

    [Fact]
    public void NetworkHelperPassesOverAHeldPort()
    {
        // Port 0 lets the system pick a free port, which the listener then holds.
        var held = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
        held.Start();
        var port = ((System.Net.IPEndPoint)held.LocalEndpoint).Port;
        try
        {
            // Only "greater than" is checked, since which later port is free is not fixed.
            Assert.True(NetworkHelper.GetAvailablePort(port) > port);
        }
        finally
        {
            held.Stop();
        }
    }
}
