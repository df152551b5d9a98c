using System;
using System.IO;
using Xunit;

public class InstallUtilTests
{
    // Fails when the installer is not found, not created, or throws in one of its install phases.
    [Theory]
    [InlineData(typeof(SolZipGuidanceGATInstaller.InstallerClass))]
    [InlineData(typeof(SunZip.SunZipInstall))]
    [InlineData(typeof(SolZip.SolZipInstall))]
    public void InstallsWithUserLevel(Type installer)
    {
        var output = new StringWriter();
        Console.SetOut(output);
        InstallUtil.Main(new[] { "/level=User", installer.Assembly.Location });
        Assert.Equal("Installed " + installer.FullName + Environment.NewLine, output.ToString());
    }
}
