/*
 * Tests for MD5 file hashing, CIDR parsing, WebHook proxy start and stop with its saved Proxy
 * flag, the helper start command's JSON, driver setup through gwds.exe, the gateway filter's start
 * failure and the object-only JSON check. The driver test puts a shell script in place of gwds.exe
 * and sets Unix file modes, so it needs a Unix host, and it deletes the script afterwards.
 */
using System.Net;
using System.Security.Cryptography;
using GameAccelerator;
using Newtonsoft.Json;
using TorroFen.Common;
using TorroFen.Controllers;
using Xunit;

namespace TorroFen.Tests;

public class ControllerTests
{
    [Fact]
    public void MD5FileHashesTheFileAndGivesEmptyForAMissingOne()
    {
        var file = Path.GetTempFileName();
        File.WriteAllBytes(file, new byte[] { 1, 2, 3, 250 });
        // The expected value is the lowercase hex MD5 of the same four bytes; a missing file gives
        // an empty string instead of an exception.
        Assert.Equal(Convert.ToHexStringLower(MD5.HashData(new byte[] { 1, 2, 3, 250 })), MD5Helper.MD5File(file));
        Assert.Equal("", MD5Helper.MD5File(file + ".missing"));
    }

    [Fact]
    public void RouteHelperParsesCidrEntries()
    {
        Assert.True(RouteHelper.TryParseIPNetwork(" 10.1.2.3/24", out var network, out var cidr));
        Assert.Equal(("10.1.2.0", (byte)24), (network, cidr));
        // Prefix 0 is accepted and gives mask 0, so the network is 0.0.0.0.
        Assert.True(RouteHelper.TryParseIPNetwork("0.0.0.0/0", out network, out cidr));
        Assert.Equal(("0.0.0.0", (byte)0), (network, cidr));
        // Rejected in turn: no prefix, prefix over 32, three parts, IPv6, a host name and empty
        // text.
        foreach (var bad in new[] { "10.1.2.3", "10.1.2.3/33", "10.1.2/24", "::1/64", "host/24", "" })
        {
            Assert.False(RouteHelper.TryParseIPNetwork(bad, out _, out _));
        }
        // The network-order bytes 10, 0, 236, 1 read as one native-endian number, exactly as
        // BitConverter reads that array.
        Assert.Equal(BitConverter.ToUInt32(new byte[] { 10, 0, 236, 1 }), RouteHelper.IpToUint(IPAddress.Parse("10.0.236.1")));
    }

    [Fact]
    public void WebHookStartsAndStopsTheProxy()
    {
        // WebHook saves its Proxy flag through GlobalCache.Config, so a throwaway folder keeps the
        // test apart from real settings.
        GlobalCache.Config = new Config(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString()));
        var hook = new WebHook();
        // In this verbatim string \n and \r\n are literal backslash sequences that must act as
        // separators; the expected rules show that ads.example and its @@@ line are both dropped.
        var config = new WebHookConfig("127.0.0.1", 8388, "chacha20-ietf-poly1305", "secret", @"a.example\nads.example\r\n@@@ads.example\nb.example");

        Assert.True(hook.Start(config).IsStart);
        // The helpers are all pointed at 127.0.0.1:21180.
        Assert.Equal(21180, hook.CurrentConfig!.localPort);
        Assert.Equal("True", GlobalCache.Config.Get("Proxy"));
        Assert.Equal(new[] { "a.example", "b.example" }, config.Ruler!.Rules);
        hook.Stop();
        Assert.Equal("False", GlobalCache.Config.Get("Proxy"));
        // A configuration that is no WebHookConfig does not start, and leaves the saved state.
        Assert.False(hook.Start(null!).IsStart);
        Assert.Equal("False", GlobalCache.Config.Get("Proxy"));
    }

    [Fact]
    public void HelpersAreToldToStartByName()
    {
        // Lowering the whole JSON checks that PipStatus.Start goes out as the quoted name start,
        // not a number.
        var json = JsonConvert.SerializeObject(new NetfilterPipParameter { Status = PipStatus.Start }).ToLower();
        Assert.Contains("\"status\":\"start\"", json);
    }

    [Fact]
    public void DriverSetupSucceedsOnlyOnTheToolsSuccessOutput()
    {
        // InstallDriver finds gwds.exe in the app's base directory, where this script stands in
        // for it.
        var tool = Path.Combine(AppContext.BaseDirectory, "gwds.exe");
        try
        {
            // The script echoes its first two arguments followed by 1056, which InstallDriver
            // counts as success.
            File.WriteAllText(tool, "#!/bin/sh\necho \"$1 $2: 1056\"\n");
            File.SetUnixFileMode(tool, UnixFileMode.UserRead | UnixFileMode.UserWrite | UnixFileMode.UserExecute);
            Assert.True(NFSrFilter.InstallDriver());
            // Any other output, here access denied, must count as failure.
            File.WriteAllText(tool, "#!/bin/sh\necho access denied\n");
            Assert.False(NFSrFilter.InstallDriver());
        }
        finally
        {
            File.Delete(tool);
        }
        // With the tool gone the process cannot start, and InstallDriver must return false rather
        // than throw.
        Assert.False(NFSrFilter.InstallDriver());
    }

    [Fact]
    public void GatewayFilterStartFailsWhenItsHelperCannotStart()
    {
        // The helper this start launches cannot run here, so PipStart must report false.
        Assert.False(new NFSController().PipStart("127.0.0.1", "21180", "192.168.1.253"));
    }

    [Fact]
    public void IsJsonTakesOnlyAnObject()
    {
        // Only a JSON object passes; an array or bare text does not.
        Assert.True(JsonSplit.IsJson("{\"status\":0}"));
        Assert.False(JsonSplit.IsJson("[1,2]"));
        Assert.False(JsonSplit.IsJson("started"));
    }
}
