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

        // change, se c'e', aggiunge o modifica righe prima della scrittura
        public static string Write(Action<BBDataSet> change = null)
        {
            BBDataSet data = new BBDataSet();
            data.ReadXml(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data", "SampleDatabase.xml"));
            change?.Invoke(data);
            string file = Path.Combine(Path.GetTempPath(), "bb4-" + Guid.NewGuid().ToString("N") + ".bin");
            BinarySerialization.ExportToBinary(ref data, Version, file);
            return file;
        }

        // aggiunge al database una copia della ventola code con il codice newCode
        public static BBDataSet.FanDataRow CopyFan(BBDataSet data, string code, string newCode)
        {
            var fan = (BBDataSet.FanDataRow)data.FanData.NewRow();
            fan.ItemArray = data.FanData.Select("FanCode = '" + code + "'")[0].ItemArray;
            fan.FanCode = newCode;
            data.FanData.Rows.Add(fan);
            return fan;
        }

        public static BlackBox Open(Action<BBDataSet> change = null)
        {
            BlackBox box = new BlackBox();
            InitResponse init = box.Init(Write(change), null);
            if (init.HasErrors)
            {
                throw new InvalidOperationException(init.ErrorCode.Description, init.Exception);
            }
            return box;
        }
    }
}
