/*
 * Checks how EReader frames commands and decodes replies with no port open. A new EReader sends in
 * trial mode, so Sent can record each framed command from BeforeCommandSend. Frame builds reply
 * bytes with the CRC from FirmwareVersion.CalcCRCITT, and Replies feeds them to ParseBytes in one
 * or more chunks. Sent and Replies attach their handler before anything is sent or parsed, so each
 * test sees every event.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Torrorex;
using Torrorex.Reader;
using Xunit;

namespace Torrorex.Reader.Tests
{
    public class ReaderTests
    {
        /// <summary>
        /// A reply frame as the reader sends it: DLE SOM, the payload with its CRC, each DLE
        /// doubled, DLE EOM.
        /// </summary>
        private static byte[] Frame(params byte[] Payload)
        {
            // The CRC covers the payload before any DLE is doubled; its two bytes follow in the
            // order CalcCRCITT returns them, which is 54 0C for 01 FF 00.
            byte[] crc = new EReader.FirmwareVersion().CalcCRCITT(Payload, Payload.Length);
            List<byte> bytes = new List<byte> { 0x10, 0x01 };
            // The CRC bytes go through the same loop as the payload, so a 0x10 in them is doubled
            // too.
            foreach (byte b in new List<byte>(Payload) { crc[0], crc[1] })
            {
                bytes.Add(b);
                // Doubling keeps a data 0x10 from being read as a frame marker: payload 10 AB goes
                // out as 10 10 AB.
                if (b == 0x10)
                    bytes.Add(0x10);
            }
            bytes.Add(0x10);
            bytes.Add(0x02);
            return bytes.ToArray();
        }

        private static List<byte[]> Sent(EReader reader)
        {
            List<byte[]> sent = new List<byte[]>();
            reader.BeforeCommandSend += new dlBeforeCommandSend(delegate (byte[] frame) { sent.Add(frame); });
            return sent;
        }

        private static List<EReader.Response> Replies(EReader reader, params byte[][] chunks)
        {
            List<EReader.Response> replies = new List<EReader.Response>();
            reader.ReaderResponse += new dlReaderResponse(delegate (EReader.Response res) { replies.Add(res); });
            foreach (byte[] chunk in chunks)
                reader.ParseBytes(chunk);
            return replies;
        }

        private static EReader.CResponse Typed(params byte[] Payload)
        {
            // One frame raises one Response; only its typed part is returned.
            EReader.Response res = Replies(new EReader(), Frame(Payload))[0];
            return res.CommandSpecificResponse;
        }

        [Fact]
        public void FirmwareRequestIsFramedWithItsCrc()
        {
            EReader reader = new EReader();
            List<byte[]> sent = Sent(reader);
            reader.GetFirmwareVersion();
            byte[] crc = new EReader.FirmwareVersion().CalcCRCITT(new byte[] { 0x01, 0xFF, 0x00 }, 3);
            Assert.Equal(new byte[] { 0x54, 0x0C }, crc);
            // The frame is nine bytes: 10 01, the three payload bytes, the CRC 54 0C, then 10 02.
            Assert.Equal(new byte[] { 0x10, 0x01, 0x01, 0xFF, 0x00, 0x54, 0x0C, 0x10, 0x02 }, Assert.Single(sent));
        }

        [Fact]
        public void PayloadDleIsDoubled()
        {
            EReader reader = new EReader();
            List<byte[]> sent = Sent(reader);
            reader.SetHardwareInfo(EReader.SHardwareInfo.HardwareInfo.PAPER_SENSOR_TRIGGER, 0x10);
            // PAPER_SENSOR_TRIGGER goes out as 0x17 after command 0x13, and the value 0x10 appears
            // doubled as 10 10.
            Assert.Contains("FF13171010", Utility.ToHex(Assert.Single(sent)));
        }

        [Fact]
        public void TrialModeSendsOnlyNonEmptyCommands()
        {
            EReader reader = new EReader();
            List<byte[]> sent = Sent(reader);
            Assert.True(reader.Send(new byte[] { 0x01 }));
            // An empty command returns false and raises no event, so only the first command is
            // recorded.
            Assert.False(reader.Send(new byte[0]));
            Assert.Single(sent);
        }

        [Fact]
        public void PortThatCannotOpenRefusesToSend()
        {
            EReader reader = new EReader();
            Assert.False(reader.Open(0));
            // A failed Open leaves the reader refusing to send, instead of returning to trial
            // mode.
            Assert.False(reader.Send(new byte[] { 0x01 }));
            Assert.False(reader.Open(250));
            Assert.False(reader.IsConnected);
            Assert.False(reader.Send(new byte[] { 0x01 }));
        }

        [Fact]
        public void FrameSplitOverTwoCallsRaisesOneResponse()
        {
            EReader reader = new EReader();
            List<object> senders = new List<object>();
            reader.ReaderResponseSender += new dlReaderResponseSender(delegate (EReader.Response res, object sender) { senders.Add(sender); });
            byte[] frame = Frame(0x01, 0xFF, 0x00, 0x00, 0x01, 0x0A, 0x00, 0x02, 0x05);
            // The first call ends inside the payload, after 10 01 01 FF 00; ParseBytes keeps those
            // bytes until the rest arrives.
            List<EReader.Response> replies = Replies(reader, frame.Take(5).ToArray(), frame.Skip(5).ToArray());
            Assert.Single(replies);
            // ReaderResponseSender passes the reader itself as the sender.
            Assert.Same(reader, Assert.Single(senders));
            Assert.Equal(EReader.Command.GET_FIRMWARE_VERSION, replies[0].CommandEcho);
        }

        [Fact]
        public void TwoFramesInOneCallRaiseTwo()
        {
            byte[] first = Frame(0x01, 0xFF, 0x00, 0x00, 0x01, 0x0A, 0x00, 0x02, 0x05);
            byte[] second = Frame(0x02, 0xFF, 0x06, 0x00, 0x01);
            byte[] both = new byte[first.Length + second.Length];
            first.CopyTo(both, 0);
            second.CopyTo(both, first.Length);
            List<EReader.Response> replies = Replies(new EReader(), both);
            Assert.Equal(2, replies.Count);
            // The second frame's session 02 and echo 06 show that it was decoded on its own, not
            // merged with the first.
            Assert.Equal(EReader.Command.GET_IO_PORT_VALUE, replies[1].CommandEcho);
            Assert.Equal(2, replies[1].SessionID);
        }

        [Fact]
        public void FrameAfterNoiseOrAnEarlierTailIsFound()
        {
            byte[] frame = Frame(0x01, 0xFF, 0x00, 0x00, 0x01, 0x0A, 0x00, 0x02, 0x05);
            // A stray 0xAA before the first frame and the bytes 05 10 02 before the second are
            // skipped, and each frame still gives one Response.
            List<EReader.Response> replies = Replies(new EReader(), new byte[] { 0xAA }.Concat(frame).ToArray(), new byte[] { 0x05, 0x10, 0x02 }.Concat(frame).ToArray());
            Assert.Equal(2, replies.Count);
        }

        [Fact]
        public void DoubledDleIsTakenOnce()
        {
            EReader.Response res = Replies(new EReader(), Frame(0x01, 0xFF, 0x57, 0x00, 0x00, 0x01, 0x02, 0x10, 0xAB))[0];
            // The data 10 AB travels as 10 10 AB and decodes back to two bytes, matching length
            // 02.
            Assert.Equal(new byte[] { 0x10, 0xAB }, ((EReader.ReadTagMemoryResponse)res.CommandSpecificResponse).TagData);
        }

        [Fact]
        public void EachReplyDecodesIntoItsTypedResponse()
        {
            // After code 00, the five bytes decode to country USA, board RF2400 and version "2.5".
            EReader.FirmwareResponse firmware = (EReader.FirmwareResponse)Typed(0x01, 0xFF, 0x00, 0x00, 0x01, 0x0A, 0x00, 0x02, 0x05);
            Assert.Equal(EReader.FirmwareResponse.CountryCode.USA, firmware.Country);
            Assert.Equal(EReader.FirmwareResponse.RFBoard.RF2400, firmware.ReaderBoard);
            Assert.Equal("2.5", firmware.Version);

            // For echo 0x24, decode 00 is GOOD_TAG and the antenna is 1; length 06 counts CRCH,
            // CRCL and four data bytes.
            EReader.ReadTagResponse tag = (EReader.ReadTagResponse)Typed(0x01, 0xFF, 0x24, 0x00, 0x00, 0x01, 0x06, 0xC1, 0xC2, 0xA1, 0xA2, 0xA3, 0xA4);
            Assert.Equal(EReader.ReadTagResponse.TagDecode.GOOD_TAG, tag.Decode);
            Assert.Equal(1, tag.Antenna);
            Assert.Equal(0xC1, tag.CRCH);
            Assert.Equal(0xC2, tag.CRCL);
            Assert.Equal(new byte[] { 0xA1, 0xA2, 0xA3, 0xA4 }, tag.TagData);

            // Echo 0x57 carries no CRC bytes, so length 04 is the data alone; decode 02 is
            // COLLISION.
            EReader.ReadTagMemoryResponse memory = (EReader.ReadTagMemoryResponse)Typed(0x01, 0xFF, 0x57, 0x00, 0x02, 0x02, 0x04, 0xB1, 0xB2, 0xB3, 0xB4);
            Assert.Equal(EReader.ReadTagMemoryResponse.TagDecode.COLLISION, memory.Decode);
            Assert.Equal(2, memory.Antenna);
            Assert.Equal(new byte[] { 0xB1, 0xB2, 0xB3, 0xB4 }, memory.TagData);

            // Length 0x0C is 12: two CRC bytes, two tag data bytes, a four-byte kill password and
            // a four-byte access password.
            EReader.GetRawTagIDResponse raw = (EReader.GetRawTagIDResponse)Typed(0x01, 0xFF, 0x3E, 0x00, 0x00, 0x01, 0x0C, 0xC1, 0xC2, 0xE1, 0xE2, 0x11, 0x12, 0x13, 0x14, 0x21, 0x22, 0x23, 0x24);
            Assert.Equal(new byte[] { 0xE1, 0xE2 }, raw.TagData);
            Assert.Equal(new byte[] { 0x11, 0x12, 0x13, 0x14 }, raw.KillPassword);
            Assert.Equal(new byte[] { 0x21, 0x22, 0x23, 0x24 }, raw.AccessPassword);

            // A single data byte gives the state of both ports.
            EReader.IOPortResponse io = (EReader.IOPortResponse)Typed(0x01, 0xFF, 0x06, 0x00, 0x02);
            Assert.Equal(EReader.IOPortResponse.IPOP.LOW, io.Port0);
            Assert.Equal(EReader.IOPortResponse.IPOP.HIGH, io.Port1);

            EReader.BiDirIOPortResponse bidir = (EReader.BiDirIOPortResponse)Typed(0x01, 0xFF, 0x17, 0x00, 0x01);
            Assert.Equal(EReader.BiDirIOPortResponse.IPOP.INPUT, bidir.Port0);
            Assert.Equal(EReader.BiDirIOPortResponse.IPOP.OUTPUT, bidir.Port1);

            EReader.GetReaderStatusResponse status = (EReader.GetReaderStatusResponse)Typed(0x01, 0xFF, 0x0F, 0x00, 0x01);
            Assert.Equal(EReader.GetReaderStatusResponse.StatusType.TAG_PRESENT, status.Status);

            // Sub-command 0x17 is the PaperSensorTrigger code that SetHardwareInfo sends in
            // PayloadDleIsDoubled.
            EReader.GetHardwareInfoResponse hardware = (EReader.GetHardwareInfoResponse)Typed(0x01, 0xFF, 0x11, 0x00, 0x17, 0x01);
            Assert.Equal(EReader.GetHardwareInfoResponse.SubCom.PaperSensorTrigger, hardware.SubCommand);
        }

        [Theory]
        [InlineData(new byte[] { 0x01, 0xFF, 0x06, 0x00, 0x02 }, "Port0: LOW\r\nPort1: HIGH")]
        [InlineData(new byte[] { 0x01, 0xFF, 0x0F, 0x00, 0x01 }, "Status: TAG_PRESENT")]
        [InlineData(new byte[] { 0x01, 0xFF, 0x17, 0x00, 0x01 }, "Port0: INPUT\r\nPort1: OUTPUT")]
        [InlineData(new byte[] { 0x01, 0xFF, 0x11, 0x00, 0x17, 0x01, 0x9A }, "Sub Command: PaperSensorTrigger\r\nSub Command Data: 01 9A")]
        [InlineData(new byte[] { 0x01, 0xFF, 0x3E, 0x00, 0x00, 0x01, 0x0C, 0xC1, 0xC2, 0xE1, 0xE2, 0x11, 0x12, 0x13, 0x14, 0x21, 0x22, 0x23, 0x24 },
            "Tag Decode Status: GOOD_TAG\r\nAntenna: 1\r\nCRCH: C1\r\nCRCL: C2\r\nTag Data: E1 E2 \r\nKill Password: 11 12 13 14 \r\nAccess Password: 21 22 23 24")]
        public void TypedResponseDescribesItsFields(byte[] Payload, string fields)
        {
            // Contains checks only the field lines after the opening brace, joined by CRLF; byte
            // lists are written as hex pairs, some with a trailing space.
            Assert.Contains("{\r\n" + fields, Replies(new EReader(), Frame(Payload))[0].RSPString());
        }

        [Fact]
        public void ShortReplyHasNoTypedResponse()
        {
            // Only four bytes lie between the markers: the Response is still raised, but no typed
            // response is built from it.
            List<EReader.Response> replies = Replies(new EReader(), new byte[] { 0x10, 0x01, 0x01, 0xFF, 0x00, 0x00, 0x10, 0x02 });
            Assert.Null(Assert.Single(replies).CommandSpecificResponse);
        }

        [Fact]
        public void HelpersEncode()
        {
            // GetNativeCode returns hex text, not framed bytes, with the data AA BB inside it.
            Assert.Equal("01FF5003030302AABBFD3B", EReader.GetNativeCode(3, new byte[] { 0xAA, 0xBB }));
            EReader reader = new EReader();
            // Power levels come back high byte first: 300 is 0x012C, so the result is 01 2C.
            Assert.Equal(new byte[] { 0x01, 0x2C }, reader.PowerLevel2Bytes(300));
            Assert.Equal(new byte[] { 0xFF, 0x00 }, reader.PowerLevel2Bytes(0xFF00));
            // Each byte keeps two digits, so 0x0A becomes "0A", not "A".
            Assert.Equal("0AFF10", Utility.ToHex(new byte[] { 0x0A, 0xFF, 0x10 }));
        }
    }
}
