/*
 * Subclasses ManifestInstaller unchanged, so its behavior comes entirely from that base.
 */
using System.ComponentModel;
using Microsoft.Practices.RecipeFramework;

namespace SolZipGuidanceGATInstaller
{
    /// <summary>
    /// False keeps this class out of the designer toolbox.
    /// </summary>
    [ToolboxItemAttribute(false)]
    public class InstallerClass : ManifestInstaller
    {
        public InstallerClass()
        {
        }
    }
}
