using System;
using System.Configuration.Install;
using System.ComponentModel;
using System.Collections;

namespace SunZip
{
    [RunInstaller(true)]
    public class SunZipInstall : Installer
    {
        protected override void OnAfterInstall(IDictionary savedState)
        {
            base.OnAfterInstall(savedState);

            if (Context.Parameters.ContainsKey("assemblypath"))

            {
                AppendToEnvironmentPath(System.IO.Path.GetDirectoryName(Context.Parameters["assemblypath"]));
            }
        }


        private void AppendToEnvironmentPath(string path)
        {
            if (string.IsNullOrEmpty(path))
            {
                return;
            }

            EnvironmentVariableTarget EnvVarLevel;
            // Any level other than exactly "User", including none, writes the machine-wide Path.
            if (Context.Parameters.ContainsKey("level") && Context.Parameters["level"] == "User")
            {
                EnvVarLevel = EnvironmentVariableTarget.User;
            }
            else
            {
                EnvVarLevel = EnvironmentVariableTarget.Machine;
            }

            // Reads the stored value, not this process's expanded copy; it is null when no Path
            // exists at the chosen level, which falls through to set Path to just the new folder.
            string envPath = System.Environment.GetEnvironmentVariable("Path",EnvVarLevel);

            // Avoid NullReferenceException when checking path
            if (!string.IsNullOrEmpty(envPath) && !string.IsNullOrEmpty(path) && !envPath.Contains(path))
            {
                // Contains is a substring test, so a folder whose path is part of a longer listed
                // entry counts as present and is not added.
                path = envPath + ";" + path;
            }
            else if (!string.IsNullOrEmpty(envPath))
            {
                return;
            }
            
            System.Environment.SetEnvironmentVariable("Path", path, EnvVarLevel);
        }
    }
}
