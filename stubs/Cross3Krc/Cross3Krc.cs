// Stand-in for the robot controller's COM interop assembly PrimaryInterOp.Cross3Krc, which reaches
// a controller that can't be had here, on a platform without COM. It answers only from the state
// that a caller puts into Controller; on a real controller the real assembly is referenced instead.
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace PrimaryInterOp.Cross3Krc
{
	/// <summary>
	/// What IoControl does to a participant of a bus.
	/// </summary>
	public enum EKIOControl { IoOutActiv, IoOutPassiv };

	/// <summary>
	/// The controller's variable service.
	/// </summary>
	public interface ICKSyncVar2
	{
		string ShowVar(string name);
	}

	/// <summary>
	/// The controller's I/O service.
	/// </summary>
	public interface ICKSyncIo2
	{
		object IoBusDiagnose(int bus, int x);
		void IoControl(EKIOControl control, int bus, int participant);
	}

	/// <summary>
	/// Hands out the controller's services by their names.
	/// </summary>
	public class KrcServiceFactory
	{
		public object GetService(string progId, string clientName)
		{
			if(progId != "WBC_KrcLib.SyncVar" && progId != "WBC_KrcLib.SyncIo")
				throw new COMException("No service " + progId);
			return new Controller();
		}
	}

	/// <summary>
	/// The controller's state, as a caller puts it in, served as variables and I/O.
	/// </summary>
	public class Controller : ICKSyncVar2, ICKSyncIo2
	{
		/// <summary>
		/// Variables by name, each as the text that ShowVar returns.
		/// </summary>
		public static readonly Dictionary<string, string> Variables = new Dictionary<string, string>();

		/// <summary>
		/// One diagnosis dump for each bus number.
		/// </summary>
		public static readonly Dictionary<int, byte[]> Dumps = new Dictionary<int, byte[]>();

		/// <summary>
		/// For each bus and participant, the control that IoControl last set.
		/// </summary>
		public static readonly Dictionary<(int Bus, int Participant), EKIOControl> Outputs = new Dictionary<(int Bus, int Participant), EKIOControl>();

		public string ShowVar(string name)
		{
			string value;
			if(!Variables.TryGetValue(name, out value))
				throw new COMException("Variable " + name + " is not set");
			return value;
		}

		public object IoBusDiagnose(int bus, int x)
		{
			byte[] dump;
			if(!Dumps.TryGetValue(bus, out dump))
				throw new COMException("No diagnosis for bus " + bus);
			return dump;
		}

		public void IoControl(EKIOControl control, int bus, int participant)
		{
			Outputs[(bus, participant)] = control;
		}
	}
}
