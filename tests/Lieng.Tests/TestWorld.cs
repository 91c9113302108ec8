using System;
using System.IO;
using UnityEngine;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace Lieng.Tests
{
    /// <summary>
    /// A fresh stand-in world for one test: its own data folder and server file, no objects.
    /// </summary>
    public sealed class TestWorld : IDisposable
    {
        public readonly string DataDir;

        public TestWorld()
        {
            DataDir = Directory.CreateTempSubdirectory("lieng-test-").FullName;
            Environment.SetEnvironmentVariable("STANDIN_DATA_DIR", DataDir);
            Environment.SetEnvironmentVariable("STANDIN_SERVER_FILE", Path.Combine(DataDir, "server.json"));
            // A closed port on this machine: web requests fail at once and never leave it.
            Environment.SetEnvironmentVariable("STANDIN_WWW_HOST", "127.0.0.1:9");
            Host.Reset();
        }

        public void Dispose()
        {
            Host.Reset();
            try
            {
                Directory.Delete(DataDir, true);
            }
            catch (IOException)
            {
            }
        }
    }
}
