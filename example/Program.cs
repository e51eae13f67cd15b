using System;
using System.Globalization;
using System.IO;
using System.Linq;
using PrimaryInterOp.Cross3Krc;

namespace BelneVel.BusDiagnosis.Example
{
	/// <summary>
	/// Puts a bus state and a dump into the stand-in controller, reads the bus diagnosis and, when
	/// asked, switches a participant's outputs.
	/// </summary>
	public class Program
	{
		public static int Main(string[] args)
		{
			if(args.Length < 3)
			{
				Console.Error.WriteLine("usage: BUS_STATE BUS DUMPFILE [PARTICIPANT on|off]");
				return 1;
			}
			int bus = int.Parse(args[1]);
			Controller.Variables["$BUS_STATE"] = args[0];
			// The dump file holds the bytes in hex separated by blanks, as WriteLogFile writes them.
			string[] hex = File.ReadAllText(args[2]).Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
			Controller.Dumps[bus] = hex.Select(h => byte.Parse(h, NumberStyles.HexNumber)).ToArray();

			BusData data = BusDiagnosisLib.GetBusData();
			Console.WriteLine(data.Type);
			if(data.Participants != null && data.Participants.Length > 0)
			{
				Console.WriteLine(string.Join("\t", data.ParamNames));
				foreach(Participant participant in data.Participants)
				{
					Console.WriteLine(string.Join("\t", participant.Params.Select(p => p.ToString())));
				}
			}

			if(args.Length > 4)
			{
				int number = int.Parse(args[3]);
				BusDiagnosisLib.SetParticipantState(bus, number, args[4] == "on");
				Console.WriteLine(Controller.Outputs[(bus, number)]);
			}
			return 0;
		}
	}
}
