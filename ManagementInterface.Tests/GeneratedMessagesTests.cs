/*
 * Serializes a protobuf JoinSessionInfo with both nested messages set into a stream, parses the
 * bytes back, and compares the two messages by the value equality that protobuf generates.
 */
using System;
using System.IO;
using CoordinatorService.Grpc;
using Google.Protobuf;
using Google.Protobuf.WellKnownTypes;
using Xunit;

namespace ManagementInterface.Tests
{
    public class GeneratedMessagesTests
    {
        /// <summary>
        /// A joining-session message with both parts set survives a write and a parse unchanged.
        /// </summary>
        [Fact]
        public void JoinSessionInfoRoundTripsThroughWriteToAndParseFrom()
        {
            // Every field gets a non-default value, because proto3 does not write default values
            // and a dropped field would otherwise go unnoticed.
            var info = new JoinSessionInfo
            {
                JoinResult = new JoinResult
                {
                    IeeeAddress = 0xC0010000ABCDABCDUL,
                    NetworkAddress = 0x1234,
                    Status = JoinResult.Types.JoinStatus.Hardwaredefect,
                    JoinDateTime = new DateTime(2024, 5, 1, 12, 30, 0, DateTimeKind.Utc).ToTimestamp()
                },
                DeviceInfo = new DeviceInfo
                {
                    IeeeAddress = 0xC0010000ABCDABCDUL,
                    NetworkAddress = 0x1234,
                    SoftwareVersion = "6.1",
                    HardwareVersion = "3.21",
                    HasHardwareDefect = true
                }
            };

            var stream = new MemoryStream();
            info.WriteTo(stream);
            // ToArray returns everything written regardless of the stream position, so no rewind
            // is needed before parsing.
            var parsed = JoinSessionInfo.Parser.ParseFrom(stream.ToArray());

            // Generated equality compares all fields, nested messages included; the asserts after
            // it single out the enum, the timestamp and a string.
            Assert.Equal(info, parsed);
            Assert.Equal(JoinResult.Types.JoinStatus.Hardwaredefect, parsed.JoinResult.Status);
            Assert.Equal(info.JoinResult.JoinDateTime, parsed.JoinResult.JoinDateTime);
            Assert.Equal("3.21", parsed.DeviceInfo.HardwareVersion);
        }
    }
}
