/*
 * Adds the installed assembly's directory to the Path environment variable once installation
 * completes. It writes at user level when the "level" parameter is exactly "User", and at machine
 * level otherwise. The directory is appended only when it is not already a semicolon-separated
 * entry. After a write, running windows are notified of the change.
 */
using System;
using System.Configuration.Install;
using System.ComponentModel;
using System.Collections;
using System.Linq;
using System.Runtime.InteropServices;
using Microsoft.Win32;

namespace SunZip
{
    [RunInstaller(true)]
    public class SunZipInstall : Installer
    {
        protected override void OnAfterInstall(IDictionary savedState)
        {
            base.OnAfterInstall(savedState);

            // Without an "assemblypath" parameter in the install context, Path is left unchanged.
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
            // A missing "level" parameter, or any value other than exactly "User", selects machine
            // level.
            if (Context.Parameters.ContainsKey("level") && Context.Parameters["level"] == "User")
            {
                EnvVarLevel = EnvironmentVariableTarget.User;
            }
            else
            {
                EnvVarLevel = EnvironmentVariableTarget.Machine;
            }

            RegistryKey envKey = EnvVarLevel == EnvironmentVariableTarget.User
                ? Registry.CurrentUser.CreateSubKey("Environment")
                : Registry.LocalMachine.CreateSubKey(@"System\CurrentControlSet\Control\Session Manager\Environment");
            // Reading without expansion keeps references such as %SystemRoot% intact, so writing
            // the value back does not replace them with expanded text.
            string envPath = (string)envKey.GetValue("Path", null, RegistryValueOptions.DoNotExpandEnvironmentNames);

            // Avoid NullReferenceException when checking path
            if (!string.IsNullOrEmpty(envPath) && !string.IsNullOrEmpty(path) && !envPath.Split(';').Contains(path))
            {
                // Example: "C:\A;C:\B" plus "C:\App" becomes "C:\A;C:\B;C:\App". The match is
                // exact and case-sensitive.
                path = envPath + ";" + path;
            }
            else if (!string.IsNullOrEmpty(envPath))
            {
                // The directory is already listed, so nothing is written. When Path is empty or
                // missing, execution falls through and Path is set to the directory alone.
                return;
            }
            
            // Written back as an expandable string, then running programs such as the shell are told
            // (HWND_BROADCAST, WM_SETTINGCHANGE) that the environment changed.
            envKey.SetValue("Path", path, RegistryValueKind.ExpandString);
            if (System.Environment.OSVersion.Platform == PlatformID.Win32NT)
            {
                SendMessageTimeout(new IntPtr(0xffff), 0x1A, IntPtr.Zero, "Environment", 0, 1000, IntPtr.Zero);
            }
        }

        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        private static extern IntPtr SendMessageTimeout(IntPtr hWnd, int msg, IntPtr wParam, string lParam, int flags, int timeout, IntPtr result);
    }
}
