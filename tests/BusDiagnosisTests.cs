using System.Collections.Generic;
using System.Linq;
using BelneVel.BusDiagnosis;
using PrimaryInterOp.Cross3Krc;
using Xunit;

namespace BelneVel.BusDiagnosis.Tests
{
	/// <summary>
	/// The library's three jobs, with the stand-in playing the controller. One class, because
	/// BusDiagnosisLib and the stand-in keep static state.
	/// </summary>
	public class BusDiagnosisTests
	{
		public BusDiagnosisTests()
		{
			Controller.Variables.Clear();
			Controller.Dumps.Clear();
			Controller.Outputs.Clear();
		}

		/// <summary>
		/// A dump: big-endian type, participant count and name count, each name tagged as a
		/// string, then the participants' tagged values.
		/// </summary>
		private static byte[] Dump(BusData.Types type, int participants, string[] names, params byte[] values)
		{
			// Six header bytes: the type's high and low byte, then the participant and name
			// counts, each as a zero high byte and a low byte, so counts above 255 don't fit.
			List<byte> dump = new List<byte> { (byte)((int)type >> 8), (byte)type, 0, (byte)participants, 0, (byte)names.Length };
			foreach(string name in names)
			{
				// Each name is a tag byte, a length byte and one byte per character, so names must
				// be shorter than 256 characters.
				dump.Add((byte)Param.Types.String);
				dump.Add((byte)name.Length);
				dump.AddRange(name.Select(c => (byte)c));
			}
			dump.AddRange(values);
			return dump.ToArray();
		}

		private static string[] Texts(Participant participant)
		{
			return participant.Params.Select(p => p.ToString()).ToArray();
		}

		[Fact]
		public void ReadsTheDiagnosisOfTheBusThatBusStateNames()
		{
			Controller.Variables["$BUS_STATE"] = "2";
			// Values are pairs of tag and byte: 1,7 reads as "7" and 10,1 as "True"; then 1,8
			// reads as "8" and 10,0 as "False".
			Controller.Dumps[1] = Dump(BusData.Types.PFBMS, 2, new string[] { "Nr", "On" }, 1, 7, 10, 1, 1, 8, 10, 0);

			BusData data = BusDiagnosisLib.GetBusData(true);

			Assert.Equal(BusData.Types.PFBMS, data.Type);
			Assert.Equal(new string[] { "Nr", "On" }, data.ParamNames);
			Assert.Equal(2, data.Participants.Length);
			Assert.Equal(new string[] { "7", "True" }, Texts(data.Participants[0]));
			Assert.Equal(new string[] { "8", "False" }, Texts(data.Participants[1]));
		}

		/// <summary>
		/// 32768 is bit 15 alone and picks dump 15; 32770 adds bit 1 and picks dump 1 over 15; 1
		/// sets neither bit.
		/// </summary>
		[Theory]
		[InlineData("32768", BusData.Types.IBS_PCI)]
		[InlineData("32770", BusData.Types.IBS_ISA)]
		[InlineData("1", BusData.Types.NoBusFound)]
		public void ChoosesTheBusFromTheBitsOfBusState(string busState, BusData.Types type)
		{
			Controller.Variables["$BUS_STATE"] = busState;
			Controller.Dumps[1] = Dump(BusData.Types.IBS_ISA, 0, new string[0]);
			Controller.Dumps[15] = Dump(BusData.Types.IBS_PCI, 0, new string[0]);

			Assert.Equal(type, BusDiagnosisLib.GetBusData(true).Type);
		}

		/// <summary>
		/// With null the variable stays unset, so ShowVar throws; "on" isn't a number; "2" names
		/// bus 1, which has no dump, so IoBusDiagnose throws.
		/// </summary>
		[Theory]
		[InlineData(null)]
		[InlineData("on")]
		[InlineData("2")]
		public void FindsNoBusWithoutANumericBusStateOrADump(string busState)
		{
			if(busState != null)
				Controller.Variables["$BUS_STATE"] = busState;
			Controller.Dumps[15] = Dump(BusData.Types.IBS_PCI, 0, new string[0]);

			BusData data = BusDiagnosisLib.GetBusData(true);

			Assert.Equal(BusData.Types.NoBusFound, data.Type);
			Assert.Null(data.Participants);
		}

		[Fact]
		public void KeepsTheDiagnosisUntilRefreshed()
		{
			Controller.Variables["$BUS_STATE"] = "2";
			Controller.Dumps[1] = Dump(BusData.Types.IBS_ISA, 0, new string[0]);
			BusData first = BusDiagnosisLib.GetBusData(true);
			Controller.Dumps[1] = Dump(BusData.Types.IBS_PCI, 0, new string[0]);

			// Without true the cached instance comes back even though dump 1 has changed.
			Assert.Same(first, BusDiagnosisLib.GetBusData());
			Assert.Equal(BusData.Types.IBS_PCI, BusDiagnosisLib.GetBusData(true).Type);
		}

		[Fact]
		public void DecodesEachParameterType()
		{
			string[] names = { "Bool", "Byte", "Word", "Word2", "DWord", "Next", "String" };
			// Word 2,5 reads as "2.5", Word2 0x34,0x12 as 4660 (low byte first), DWord gives a
			// fixed text, and String 20,3 is followed by three characters.
			byte[] dump = Dump(BusData.Types.IBS_PCI, 1, names, 10, 1, 1, 200, 2, 2, 5, 3, 0x34, 0x12, 4, 1, 2, 3, 4, 1, 9, 20, 3, (byte)'A', (byte)'B', (byte)'C');

			BusData data = new BusData(new ByteStream(dump));

			Assert.Equal(BusData.Types.IBS_PCI, data.Type);
			Assert.Equal(names, data.ParamNames);
			Assert.Equal(new string[] { "True", "200", "2.5", "4660", "DWordParamClassUsed", "9", "ABC" }, Texts(data.Participants[0]));
		}

		/// <summary>
		/// Tag 99 is not a known type; a lone tag 1 has no value byte left to read.
		/// </summary>
		[Theory]
		[InlineData(new byte[] { 99, 5 }, "ParamClassUsed")]
		[InlineData(new byte[] { 1 }, "-1")]
		public void DecodesAnUnknownTagAndATruncatedDump(byte[] values, string text)
		{
			BusData data = new BusData(new ByteStream(Dump(BusData.Types.IBS_PCI, 1, new string[] { "Value" }, values)));

			Assert.Equal(new string[] { text }, Texts(data.Participants[0]));
		}

		[Fact]
		public void DecodesAnEmptyDumpAsNoParticipants()
		{
			BusData data = new BusData(new ByteStream(new byte[0]));

			Assert.Empty(data.ParamNames);
			// An empty dump gives empty arrays, whereas the no-bus case expects null participants.
			Assert.Empty(data.Participants);
		}

		[Theory]
		[InlineData(true, EKIOControl.IoOutActiv)]
		[InlineData(false, EKIOControl.IoOutPassiv)]
		public void SwitchesAParticipantsOutputs(bool on, EKIOControl control)
		{
			BusDiagnosisLib.SetParticipantState(1, 3, on);

			Assert.Equal(control, Controller.Outputs[(1, 3)]);
		}
	}
}
