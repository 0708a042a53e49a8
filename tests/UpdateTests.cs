using System;
using System.IO;
using System.Text;
using Maca134.Arma.DllExport;
using Xunit;

// Serves each body from a temporary folder through a file:// address.
public class UpdateTests : IDisposable
{
    readonly string served = Directory.CreateTempSubdirectory().FullName;
    readonly string installed = Path.Combine(AppContext.BaseDirectory, "vision_x64.dll");

    public UpdateTests() => Environment.SetEnvironmentVariable("UPDATEVISION_URL", new Uri(served + "/").AbsoluteUri);

    public void Dispose()
    {
        File.Delete(installed);
        Directory.Delete(served, true);
    }

    string Call(byte[] body)
    {
        if (body != null) File.WriteAllBytes(Path.Combine(served, "vision_x64.dll"), body);
        var output = new StringBuilder();
        DllExportWrapper.RVExtension(output, 10240, "");
        return output.ToString();
    }

    [Fact]
    public void InstallsBodyOverLimit()
    {
        var body = new byte[9002];
        new Random(1).NextBytes(body);
        Assert.Matches(@"^\[\d\d\.\d\d\.\d{4}\]\[\d\d:\d\d:\d\d\] Downloaded and installed new vision_x64\.dll$", Call(body));
        Assert.Equal(body, File.ReadAllBytes(installed));
    }

    [Fact]
    public void EmptyBodyNeedsNoUpdate()
    {
        Assert.EndsWith("] No Dll update needed. You already have the latest version.", Call(new byte[0]));
        Assert.False(File.Exists(installed));
    }

    [Fact]
    public void ShortBodyIsServersText()
    {
        Assert.EndsWith("] Closed for maintenance", Call(Encoding.UTF8.GetBytes("Closed for maintenance")));
        Assert.False(File.Exists(installed));
    }

    [Fact]
    public void MissingFileAnswersError() => Assert.Matches(@"\] Error updating \w+ DLL: .*vision_x64\.dll'\.$", Call(null));

    [Fact]
    public void ReadOnlyInstalledFileIsKept()
    {
        File.WriteAllText(installed, "old");
        File.SetAttributes(installed, FileAttributes.ReadOnly);
        Assert.EndsWith("] vision_x64.dll is ReadOnly. Can not update DLL file.", Call(new byte[9002]));
        Assert.Equal("old", File.ReadAllText(installed));
    }
}
