// Does InstallUtil's part here: Mono's installutil hands an installer no parameters and no
// Context, and Mono's Installer.Install and Commit call none of the On... steps.
using System;
using System.Collections;
using System.ComponentModel;
using System.Configuration.Install;
using System.IO;
using System.Reflection;

public static class InstallUtil
{
    /// <summary>
    /// Install runs before Commit, and each name is looked up on Installer, including the protected
    /// On... steps.
    /// </summary>
    static readonly string[] Phases = { "OnBeforeInstall", "Install", "OnAfterInstall", "OnCommitting", "Commit", "OnCommitted" };

    // Usage: InstallUtil.exe [/name=value ...] ASSEMBLY
    public static void Main(string[] args)
    {
        // The last argument is taken as the assembly, and every earlier argument is read as
        // /name=value.
        string assemblyPath = Path.GetFullPath(args[args.Length - 1]);
        var context = new InstallContext();
        for (int i = 0; i < args.Length - 1; i++)
        {
            // Drops the first character and splits at the first '=' only, so "/level=User" gives
            // level=User, "/a=b=c" gives a="b=c", and "/quiet" gives quiet="".
            string[] pair = args[i].Substring(1).Split(new[] { '=' }, 2);
            context.Parameters[pair[0]] = pair.Length > 1 ? pair[1] : "";
        }
        // Set after the parsing loop, so it replaces any /assemblypath argument.
        context.Parameters["assemblypath"] = assemblyPath;

        foreach (Type type in Assembly.LoadFrom(assemblyPath).GetExportedTypes())
        {
            // Only concrete Installer subclasses marked RunInstaller(true) are run.
            if (!typeof(Installer).IsAssignableFrom(type) || type.IsAbstract
                || !TypeDescriptor.GetAttributes(type).Contains(RunInstallerAttribute.Yes))
            {
                continue;
            }

            var installer = (Installer)Activator.CreateInstance(type);
            installer.Context = context;
            // Each installer gets its own state dictionary, and all six phases share it.
            IDictionary state = new Hashtable();
            foreach (string phase in Phases)
            {
                // Invoke dispatches virtually, so a subclass's overrides of these methods run.
                typeof(Installer).GetMethod(phase, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                    .Invoke(installer, new object[] { state });
            }
            Console.WriteLine("Installed " + type.FullName);
        }
    }
}
