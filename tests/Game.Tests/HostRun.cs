/*
 * Launches Host.dll from the test output folder under dotnet, with a data folder and seed 1,
 * writes the commands to its standard input and returns its standard output followed by its
 * standard error.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;

namespace Game.Tests
{
    // Runs the console host as the player would: a data folder, commands on standard input, what it printed back.
    public static class HostRun
    {
        public static string NewDataFolder()
        {
            // A new folder for each run, so runs share no saved state.
            var dir = Path.Combine(Path.GetTempPath(), "slot-test-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            return dir;
        }

        public static string Run(string dataFolder, params string[] commands) => Run(dataFolder, null, commands);

        // The same with extra environment settings for the host (e.g. UNITY_WWW_HOSTS).
        public static string Run(string dataFolder, IDictionary<string, string> environment, params string[] commands)
        {
            var info = new ProcessStartInfo("dotnet", $"\"{Path.Combine(AppContext.BaseDirectory, "Host.dll")}\" --data \"{dataFolder}\" --seed 1")
            {
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
                RedirectStandardError = true,
                WorkingDirectory = dataFolder,
            };
            foreach (var setting in environment ?? new Dictionary<string, string>()) info.Environment[setting.Key] = setting.Value;
            using var process = Process.Start(info);
            // Both streams are read before the commands are written, so the host cannot stall on a
            // full output pipe while input is still being sent.
            var output = process.StandardOutput.ReadToEndAsync();
            var errors = process.StandardError.ReadToEndAsync();
            foreach (var command in commands) process.StandardInput.WriteLine(command);
            // Closing input tells the host that the command list is over.
            process.StandardInput.Close();
            // After 240000 ms (four minutes) the host and its child processes are killed, and its
            // output so far becomes the exception message.
            if (!process.WaitForExit(240000)) { process.Kill(true); throw new TimeoutException(output.Result); }
            return output.Result + errors.Result;
        }
    }
}
