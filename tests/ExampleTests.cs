/*
 * Feeds a scripted command list into Commands.Main with the console redirected, then checks the
 * four "player" status lines it printed. Console.Out is restored in finally even if Main throws.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class ExampleTests
{
    [Fact]
    public void 命令行走路挥斩()
    {
        PlayerPrefs.DeleteAll();
        var output = new StringWriter();
        var was = System.Console.Out;
        System.Console.SetOut(output);
        System.Console.SetIn(new StringReader("D 30\nhold Attack 2\nsend 延乔 释放刀气 刀气\nquit\nwait 1\n"));
        try { Commands.Main(); }
        finally { System.Console.SetOut(was); }
        var status = output.ToString().Split('\n').Where(l => l.StartsWith("player")).ToArray();
        Assert.Equal(4, status.Length);
        Assert.StartsWith("player (-115.", status[1]);
        Assert.EndsWith("enemy 24 E", status[3].Trim());
    }
}
