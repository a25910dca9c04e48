/*
 * Exercises the program through AppGlobals.InitGlobals. Each test writes the settings file before
 * it starts, and the WMI device lookup is pointed at a table in a fresh temporary folder. Reader
 * tests take TorrorexBlock's private static EReader by reflection and switch it to trial mode.
 * They record each command it frames through BeforeCommandSend, feed reply frames to ParseBytes,
 * then check the status message and what the block hands on. Settings, thread culture and the
 * block are shared, so Dispose restores the cultures and removes the folder, the variable and the
 * settings file.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Threading;
using Torrorex.Reader;
using Xunit;

// AppGlobals, TorrorexBlock and the settings file are shared by the whole program.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace TagChecker.Tests
{
    public class TagCheckerTests : IDisposable
    {
        /// <summary>
        /// These are exact English status texts, so any test that compares them must start with
        /// LANGUAGE set to ENGLISH.
        /// </summary>
        private const string Ready = "Reader ready - present a tag";
        private const string NoReader = "No RFID reader found";
        /// <summary>
        /// Must match the path ConfigFile builds (folder, then assembly name, then .config);
        /// otherwise InitGlobals would not read what Start writes.
        /// </summary>
        private static readonly string ConfigPath = AppUtils.GetBaseDir() + "TagChecker.config";
        /// <summary>
        /// xUnit makes a new instance for each test, so each test gets its own folder; "N" gives 32
        /// hex digits without hyphens.
        /// </summary>
        private readonly string TableFolder = Path.Combine(Path.GetTempPath(), "wmi-" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// Captured so Dispose can undo what the language tests set through SetCulture.
        /// </summary>
        private readonly CultureInfo Culture = Thread.CurrentThread.CurrentCulture;
        private readonly CultureInfo UICulture = Thread.CurrentThread.CurrentUICulture;

        public TagCheckerTests()
        {
            Directory.CreateDirectory(TableFolder);
            // The tests rely on the reader lookup reading Win32_PnPEntity.txt from the folder this
            // variable names.
            Environment.SetEnvironmentVariable("WMI_TABLES", TableFolder);
            // The default row holds the FTDI device ID with VID_18BF and PID_1001, and a name
            // ending in "(COM5)". NoReaderWithoutAMatchingDeviceAndPort shows that both parts are
            // needed.
            Devices("FTDIBUS\\VID_18BF+PID_1001+A6008ISLA\\0000\tUSB Serial Port (COM5)");
        }

        public void Dispose()
        {
            Thread.CurrentThread.CurrentCulture = Culture;
            Thread.CurrentThread.CurrentUICulture = UICulture;
            Environment.SetEnvironmentVariable("WMI_TABLES", null);
            Directory.Delete(TableFolder, true);
            // File.Delete does nothing when the file is missing, so tests that never call Start
            // still clean up.
            File.Delete(ConfigPath);
        }

        private void Devices(params string[] Rows)
        {
            // Writes tab-separated rows under a DeviceID and Name header; each call replaces the
            // whole table.
            File.WriteAllText(Path.Combine(TableFolder, "Win32_PnPEntity.txt"), "DeviceID\tName\n" + string.Join("\n", Rows) + "\n");
        }

        /// <summary>
        /// Writes TagChecker.config with these key and value pairs, then starts as the program does.
        /// </summary>
        private static void Start(params string[] Pairs)
        {
            string Adds = string.Empty;
            // Pairs are read as key, then value, so the count must be even; Start() with no pairs
            // writes an empty appSettings.
            for (int i = 0; i < Pairs.Length; i += 2)
            {
                Adds += "<add key=\"" + Pairs[i] + "\" value=\"" + Pairs[i + 1] + "\" />";
            }
            File.WriteAllText(ConfigPath, "<configuration><appSettings>" + Adds + "</appSettings></configuration>");
            AppGlobals.InitGlobals();
        }

        /// <summary>
        /// Starts with the reader found, reaches TorrorexBlock's reader in trial mode and collects
        /// what it sends and what the block hands on.
        /// </summary>
        private static EReader StartReading(List<byte[]> Sent, List<object[]> Read)
        {
            Start("LANGUAGE", "ENGLISH");
            Assert.True(AppGlobals.RFIDBlock.InitRFIDBlock());
            // Reflection ties the test to the private static fields named TorrorexReader and
            // ReadTagCount.
            FieldInfo ReaderField = typeof(TorrorexBlock).GetField("TorrorexReader", BindingFlags.NonPublic | BindingFlags.Static);
            EReader Reader = (EReader)ReaderField.GetValue(null);
            // Set after InitRFIDBlock has run; -1 is the port number the example program also sets
            // for trial mode.
            Reader.PortNumber = -1;
            Reader.BeforeCommandSend += new dlBeforeCommandSend(delegate (byte[] Frame) { Sent.Add(Frame); });
            // ReadTagCount is static and keeps its value between tests, so it is reset here;
            // LostTagIsReadAgainFiveTimes counts its retries from zero.
            typeof(TorrorexBlock).GetField("ReadTagCount", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, 0);
            AppGlobals.RFIDBlock.DoRFIDRead("window", delegate (object Sender, object[] Value) { Read.Add(Value); });
            return Reader;
        }

        /// <summary>
        /// A reply frame from reader FF: session, reader, echo, code and data, a CRC, DLE framing.
        /// </summary>
        private static byte[] Reply(params byte[] Payload)
        {
            // The frame adds two start bytes, two CRC bytes and two end bytes, so a 4-byte payload
            // gives a 10-byte frame. Unlike Frame in the reader tests, no DLE is doubled, so this
            // matches the wire form only while neither the payload nor the CRC holds 0x10.
            byte[] Frame = new byte[Payload.Length + 6];
            Frame[0] = 0x10;
            Frame[1] = 0x01;
            Payload.CopyTo(Frame, 2);
            new EReader.FirmwareVersion().CalcCRCITT(Payload, Payload.Length).CopyTo(Frame, Payload.Length + 2);
            Frame[Frame.Length - 2] = 0x10;
            Frame[Frame.Length - 1] = 0x02;
            return Frame;
        }

        [Fact]
        public void ConfigFileValuesAreApplied()
        {
            Start("DOCLEARDATATIMER", "false", "TIMERINTERVAL", "25", "DATAFILESEPARATOR", ";",
                "HEADERTEXTFONT", "DejaVu Sans", "HEADERTEXTSTYLE", "Italic", "HEADERTEXTFONTSIZE", "20");
            Assert.False(AppGlobals.DoClearDataTimer);
            Assert.Equal(25, AppGlobals.TimerInterval);
            Assert.Equal(';', AppGlobals.DataFileSeparator);
            Font Header = AppGlobals.GetFont("Header");
            Assert.Equal(20f, Header.Size);
            Assert.Equal(FontStyle.Italic, Header.Style);
        }

        [Fact]
        public void NonBooleanFlagStopsTheLoad()
        {
            // Seeded with 10 so the test can see that the 30 after the bad flag is never applied.
            AppGlobals.TimerInterval = 10;
            Start("DOCLEARDATATIMER", "yes", "TIMERINTERVAL", "30", "DATAFILESEPARATOR", "|");
            Assert.Equal(10, AppGlobals.TimerInterval);
            Assert.NotEqual('|', AppGlobals.DataFileSeparator);
        }

        [Fact]
        public void SavedSettingsLoadAgain()
        {
            Start("DOCLEARDATATIMER", "True", "TIMERINTERVAL", "10");
            AppGlobals.TimerInterval = 42;
            AppGlobals.FileConfigs.SaveSettings();
            // Reset before reloading, so the 42 checked next can only have come from the saved
            // file.
            AppGlobals.TimerInterval = 10;
            AppGlobals.InitGlobals();
            Assert.Equal(42, AppGlobals.TimerInterval);
        }

        [Fact]
        public void RestoreDefaultsWritesTheDefaults()
        {
            Start("TIMERINTERVAL", "99", "LANGUAGE", "RUSSIAN");
            AppGlobals.FileConfigs.RestoreDefaults();
            AppGlobals.FileConfigs.SaveSettings();
            // A fresh ConfigSettings reads the file again, which shows what RestoreDefaults wrote.
            ConfigSettings Fresh = new ConfigSettings(AppUtils.GetBaseDir());
            Assert.Equal("10", Fresh.TIMERINTERVAL);
            Assert.Equal("ENGLISH", Fresh.LANGUAGE);
            Assert.Equal("Microsoft Sans Serif", Fresh.GRIDTEXTFONT);
        }

        [Fact]
        public void SavedRussianGivesRussianMessages()
        {
            Start("LANGUAGE", "RUSSIAN");
            Assert.Equal("ru-RU", Thread.CurrentThread.CurrentCulture.Name);
            Assert.EndsWith("Resource-RU.resx", AppGlobals.ResourceFile);
            Assert.True(AppGlobals.RFIDBlock.InitRFIDBlock());
            Assert.Equal("Считыватель готов - поднесите метку", AppGlobals.RFIDBlock.StatusMessage);
        }

        [Fact]
        public void UnknownLanguageChangesNothing()
        {
            Start("LANGUAGE", "ENGLISH");
            // Lower-case "english" does not match, so the culture and resource file set from
            // ENGLISH stay in place.
            AppGlobals.SetCulture("english");
            Assert.Equal("en-US", Thread.CurrentThread.CurrentCulture.Name);
            Assert.EndsWith("Resource-EN.resx", AppGlobals.ResourceFile);
        }

        [Fact]
        public void GetFontFallsBackOrFails()
        {
            Start();
            AppGlobals.ParticipantTextFont = "DejaVu Sans";
            AppGlobals.ParticipantTextStyle = "Regular";
            // A size of "1" falls back to a 16-point bold font even though Regular is asked for,
            // while a size that is not a number, "big", gives null.
            AppGlobals.ParticipantTextFontSize = "1";
            Font Fallback = AppGlobals.GetFont("Participant");
            Assert.Equal(16f, Fallback.Size);
            Assert.Equal(FontStyle.Bold, Fallback.Style);
            AppGlobals.ParticipantTextFontSize = "big";
            Assert.Null(AppGlobals.GetFont("Participant"));
        }

        [Fact]
        public void ReaderIsFoundThroughWmi()
        {
            Start("LANGUAGE", "ENGLISH");
            Assert.True(AppGlobals.RFIDBlock.InitRFIDBlock());
            Assert.Equal(Ready, AppGlobals.RFIDBlock.StatusMessage);
        }

        [Fact]
        public void NoReaderWithoutAMatchingDeviceAndPort()
        {
            Start("LANGUAGE", "ENGLISH");
            Devices("ACPI\\PNP0303\\4&1D401FB5&0\tStandard PS/2 Keyboard");
            Assert.False(AppGlobals.RFIDBlock.InitRFIDBlock());
            Assert.Equal(NoReader, AppGlobals.RFIDBlock.StatusMessage);

            Devices("FTDIBUS\\VID_18BF+PID_1001+A6008ISLA\\0000\tUSB Serial Port");
            // Cleared first, so the NoReader text checked below proves that this call set it
            // again.
            AppGlobals.RFIDBlock.StatusMessage = string.Empty;
            Assert.False(AppGlobals.RFIDBlock.InitRFIDBlock());
            Assert.Equal(NoReader, AppGlobals.RFIDBlock.StatusMessage);
        }

        [Fact]
        public void SensorReportHandsOnTheTag()
        {
            List<object[]> Read = new List<object[]>();
            List<byte[]> Sent = new List<byte[]>();
            EReader Reader = StartReading(Sent, Read);
            // DoRFIDRead is called a second time; the Assert.Single below holds only if just one
            // of the two handlers runs for each tag.
            AppGlobals.RFIDBlock.DoRFIDRead("window", delegate (object Sender, object[] Value) { Read.Add(Value); });
            // The reply carries echo 0x13, code 00, decode 00 and antenna 01. Length 06 covers the
            // CRC bytes C1 C2 and the four data bytes, which arrive as "E2003412".
            Reader.ParseBytes(Reply(0x01, 0xFF, 0x13, 0x00, 0x00, 0x01, 0x06, 0xC1, 0xC2, 0xE2, 0x00, 0x34, 0x12));
            Assert.Equal("E2003412", Assert.Single(Read)[0]);
            Assert.Empty(Sent);
            // A collision is not handed on: the tag's memory is read instead.
            Reader.ParseBytes(Reply(0x01, 0xFF, 0x13, 0x00, 0x02, 0x01, 0x06, 0xC1, 0xC2, 0xE2, 0x00, 0x34, 0x12));
            Assert.Single(Read);
            Assert.Equal(new EReader.ReadTagMemory { Length = 4 }.GetCommand(), Assert.Single(Sent));
        }

        [Fact]
        public void LostTagIsReadAgainFiveTimes()
        {
            List<byte[]> Sent = new List<byte[]>();
            EReader Reader = StartReading(Sent, new List<object[]>());
            byte[] TagLost = Reply(0x01, 0xFF, 0x57, 0x96);
            for (int i = 0; i < 5; i++)
            {
                // Each of the first five lost-tag replies sends one more ReadTagMemory and leaves
                // the status at Ready; the sixth sends nothing and reports the tag as lost.
                Reader.ParseBytes(TagLost);
            }
            Assert.Equal(5, Sent.Count);
            Assert.Equal(new EReader.ReadTagMemory { Length = 4 }.GetCommand(), Sent[4]);
            Assert.Equal(Ready, AppGlobals.RFIDBlock.StatusMessage);
            Reader.ParseBytes(TagLost);
            Assert.Equal(5, Sent.Count);
            Assert.Equal("Tag lost - present the tag again", AppGlobals.RFIDBlock.StatusMessage);
        }

        [Fact]
        public void LockedTagIsReported()
        {
            EReader Reader = StartReading(new List<byte[]>(), new List<object[]>());
            // Code 0x89 on a tag memory reply sets the locked message.
            Reader.ParseBytes(Reply(0x01, 0xFF, 0x57, 0x89));
            Assert.Equal("Tag is locked", AppGlobals.RFIDBlock.StatusMessage);
        }

        [Fact]
        public void TagMemoryReplyIsStored()
        {
            List<object[]> Read = new List<object[]>();
            EReader Reader = StartReading(new List<byte[]>(), Read);
            // A memory reply has no CRC bytes before its data: length 04 counts only the four data
            // bytes. They are kept in rcvTagData rather than handed to the window.
            Reader.ParseBytes(Reply(0x01, 0xFF, 0x57, 0x00, 0x00, 0x01, 0x04, 0xE2, 0x00, 0x34, 0x12));
            Assert.Equal(new byte[] { 0xE2, 0x00, 0x34, 0x12 }, TorrorexBlock.rcvTagData);
            Assert.Empty(Read);
        }

        [Fact]
        public void WrongPasswordDoesNotDecrypt()
        {
            string Cipher = EncryptDecrypt.EncryptString("tag 0042", "first");
            Assert.Equal("tag 0042", EncryptDecrypt.DecryptString(Cipher, "first"));
            // For a wrong password, DecryptString returns some other text rather than the
            // plaintext.
            Assert.NotEqual("tag 0042", EncryptDecrypt.DecryptString(Cipher, "second"));
        }
    }
}
