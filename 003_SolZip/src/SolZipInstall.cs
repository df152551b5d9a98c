using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.IO;

namespace SolZip
{
    [RunInstaller(true)]
    public class SolZipInstall : System.Configuration.Install.Installer
    {

        protected override void OnAfterInstall(System.Collections.IDictionary savedState)
        {
            // this gets called after installation has finished
            base.OnAfterInstall(savedState);

            // Check if we've got to update the PATH
            if (Context.Parameters.ContainsKey("assemblypath"))
            {
                AppendToEnvironmentPath(Path.GetDirectoryName(Context.Parameters["assemblypath"]));
            }

        }

        private void AppendToEnvironmentPath(string path)
        {

            if (String.IsNullOrEmpty(path))
            { return; }

            EnvironmentVariableTarget envTarget;

            // Only an exact "User" selects the user's list.
            if (Context.Parameters.ContainsKey("level") && Context.Parameters["level"] == "User")
            {
                envTarget = EnvironmentVariableTarget.User;
            }
            else
            {
                // Can't modify system environment variable when installing into current user
                envTarget = EnvironmentVariableTarget.Machine;
            }

            // This reads only the chosen scope's own value, not the merged PATH of the running
            // process.
            string envPath = Environment.GetEnvironmentVariable("Path", envTarget);

            // Comparing against the list read from the same scope means a folder already present
            // there is left alone, so repeated installs do not grow the list.
            if (!String.IsNullOrEmpty(envPath) && envPath.Contains(path))
            { return; }

            if (!String.IsNullOrEmpty(envPath) && !String.IsNullOrEmpty(path) && !envPath.Contains(path))
            {
                // With an existing list "C:\a", the result is "C:\a;" plus the folder; an empty
                // list is replaced by the folder alone.
                path = envPath + ";" + path;
            }

            Environment.SetEnvironmentVariable("Path", path, envTarget);
        }

    }



}
