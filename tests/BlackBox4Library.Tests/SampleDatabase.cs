using System;
using System.IO;
using BlackBox4Library;
using Xunit;

// Constants (MotorUSA, MotorBond) e' condiviso dal processo: i test non girano in parallelo
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace BlackBox4Library.Tests
{
    // Scrive il database di esempio in binario e lo carica con Init, come fa un chiamante
    public static class SampleDatabase
    {
        public const string Version = "4.0-sample";

        public static string Write()
        {
            BBDataSet data = new BBDataSet();
            data.ReadXml(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data", "SampleDatabase.xml"));
            string file = Path.Combine(Path.GetTempPath(), "bb4-" + Guid.NewGuid().ToString("N") + ".bin");
            BinarySerialization.ExportToBinary(ref data, Version, file);
            return file;
        }

        public static BlackBox Open()
        {
            BlackBox box = new BlackBox();
            InitResponse init = box.Init(Write(), null);
            if (init.HasErrors)
            {
                throw new InvalidOperationException(init.ErrorCode.Description, init.Exception);
            }
            return box;
        }
    }
}
