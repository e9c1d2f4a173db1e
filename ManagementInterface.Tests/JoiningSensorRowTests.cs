/*
 * Tests the joining sensor row view model on its own, with no host or back end. A table maps each
 * join status to its message and failed flag. A second test follows one row as its device info and
 * join result are set, including the change notification raised when the result's status is
 * changed after the result was assigned.
 */
using System;
using System.Collections.Generic;
using CoordinatorService.Grpc;
using ManagementInterface.ViewModels;
using Xunit;
using static CoordinatorService.Grpc.JoinResult.Types;

namespace ManagementInterface.Tests
{
    public class JoiningSensorRowTests
    {
        /// <summary>
        /// Each join status gives its message and failed flag; without a result the row is pending.
        /// </summary>
        [Fact]
        public void StatusGivesMessageAndFailed()
        {
            // The seven statuses fall into success, pending and failure; only the failure group
            // sets Failed, and within it incompatible firmware and hardware defect get their own
            // messages while Unknown gets the general failure message.
            var expected = new (JoinStatus Status, string Message, bool Failed)[]
            {
                (JoinStatus.Accept, Messages.ActivationMessageSuccess, false),
                (JoinStatus.Alreadyjoined, Messages.ActivationMessageSuccess, false),
                (JoinStatus.Queued, Messages.ActivationMessagePendingShort, false),
                (JoinStatus.Denyalreadyqueued, Messages.ActivationMessagePendingShort, false),
                (JoinStatus.Unknown, Messages.ActivationMessageFailedShort, true),
                (JoinStatus.Denyincompatiblefirmware, Messages.IncompatibleSensoor, true),
                (JoinStatus.Hardwaredefect, Messages.ActivationMessageHardwareDefectShort, true),
            };
            foreach (var (status, message, failed) in expected)
            {
                var row = new JoiningSensorRowViewModel { JoinResult = new JoinResult { Status = status } };
                // The status is part of both tuples so that a failing entry names its status in
                // the assertion message.
                Assert.Equal((status, message, failed), (status, row.Message, row.Failed));
            }
            // A row with no JoinResult reads as pending, the same as Queued.
            var pending = new JoiningSensorRowViewModel();
            Assert.Equal((Messages.ActivationMessagePendingShort, false), (pending.Message, pending.Failed));
        }

        /// <summary>
        /// The address comes from the result, else from the device info; the software version
        /// is 0.0 until known; a status changed in place after the result is set shows at once.
        /// </summary>
        [Fact]
        public void RowFollowsResultAndInfo()
        {
            var row = new JoiningSensorRowViewModel();
            Assert.Equal(new Version(0, 0), row.SoftwareVersionAsVersion);
            row.Info = new DeviceInfo { IeeeAddress = 11, SoftwareVersion = "5.4" };
            // With only device info set, the address comes from it: 11.
            Assert.Equal(11UL, row.IeeeAddress);
            Assert.Equal(new Version(5, 4), row.SoftwareVersionAsVersion);

            var changed = new List<string>();
            row.PropertyChanged += (_, e) => changed.Add(e.PropertyName);
            var result = new JoinResult { IeeeAddress = 12, Status = JoinStatus.Queued };
            // The result's address 12 takes precedence over the info's 11 once a result is set.
            row.JoinResult = result;
            // The status is changed on the protobuf object after assignment, and the row still
            // raises PropertyChanged for Message and reports the new failure.
            result.Status = JoinStatus.Denyincompatiblefirmware;
            Assert.Equal(12UL, row.IeeeAddress);
            Assert.Contains(nameof(row.Message), changed);
            Assert.Equal(Messages.IncompatibleSensoor, row.Message);
            Assert.True(row.Failed);
        }
    }
}
