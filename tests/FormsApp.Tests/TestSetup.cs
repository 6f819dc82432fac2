using System;
using System.IO;
using System.Runtime.CompilerServices;
using TaltaDex.Helpers;

namespace FormsApp.Tests
{
    static class TestSetup
    {
        // The tests keep the app's folders (properties, caches, database) in a folder of their own,
        // never in the user's; tests that need a fresh one set their own.
        [ModuleInitializer]
        internal static void Init()
        {
            SKCostants.BasePath = Path.Combine(Path.GetTempPath(), "FormsApp.Tests-" + Guid.NewGuid().ToString("N"));
        }
    }
}
