// Stand-in for the Recipe Framework's ManifestInstaller (Guidance Automation Extensions, part of
// Visual Studio), so that the guidance package's installer builds and runs here. It registers nothing.
using System.ComponentModel;
using System.Configuration.Install;

namespace Microsoft.Practices.RecipeFramework
{
    [RunInstaller(true)]
    public class ManifestInstaller : Installer
    {
    }
}
