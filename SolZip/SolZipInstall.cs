/*
 * After installation finishes, the directory of the installed assembly is added to the PATH in the
 * registry, either the current user's or the machine's. The directory is skipped if PATH already
 * lists it. Otherwise it is appended and running programs are told that the environment changed.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.IO;
using System.Runtime.InteropServices;
using Microsoft.Win32;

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
                // For example, an assemblypath of C:\Tools\SolZip\SolZip.exe adds C:\Tools\SolZip.
                AppendToEnvironmentPath(Path.GetDirectoryName(Context.Parameters["assemblypath"]));
            }

        }

        private void AppendToEnvironmentPath(string path)
        {

            if (String.IsNullOrEmpty(path))
            { return; }

            EnvironmentVariableTarget envTarget;

            // This comparison is case-sensitive, so a missing level or any value other than
            // exactly "User" selects the machine-wide key.
            if (Context.Parameters.ContainsKey("level") && Context.Parameters["level"] == "User")
            {
                envTarget = EnvironmentVariableTarget.User;
            }
            else
            {
                // Can't modify system environment variable when installing into current user
                envTarget = EnvironmentVariableTarget.Machine;
            }

            RegistryKey envKey = envTarget == EnvironmentVariableTarget.User
                ? Registry.CurrentUser.CreateSubKey("Environment")
                : Registry.LocalMachine.CreateSubKey(@"System\CurrentControlSet\Control\Session Manager\Environment");
            // The value is read unexpanded so that %VAR% references in the existing PATH survive
            // the rewrite. A missing value gives null.
            string envPath = (string)envKey.GetValue("Path", null, RegistryValueOptions.DoNotExpandEnvironmentNames);

            // Entries are matched exactly and case-sensitively, so C:\Tools\SolZip and
            // C:\Tools\SolZip\ count as different.
            if (!String.IsNullOrEmpty(envPath) && envPath.Split(';').Contains(path))
            { return; }

            if (!String.IsNullOrEmpty(envPath) && !String.IsNullOrEmpty(path) && !envPath.Split(';').Contains(path))
            {
                // When the existing PATH is missing or empty, the new directory alone becomes the
                // value.
                path = envPath + ";" + path;
            }

            // Written back as an expandable string, then running programs such as the shell are told
            // (HWND_BROADCAST, WM_SETTINGCHANGE) that the environment changed.
            envKey.SetValue("Path", path, RegistryValueKind.ExpandString);
            if (Environment.OSVersion.Platform == PlatformID.Win32NT)
            { SendMessageTimeout(new IntPtr(0xffff), 0x1A, IntPtr.Zero, "Environment", 0, 1000, IntPtr.Zero); }
        }

        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        private static extern IntPtr SendMessageTimeout(IntPtr hWnd, int msg, IntPtr wParam, string lParam, int flags, int timeout, IntPtr result);

    }



}
