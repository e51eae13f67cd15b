/*
 * Reads the controller's bus diagnosis through COM services and caches the parsed BusData in
 * static fields shared by all callers. GetBusData reads $BUS_STATE, picks bus 1 or bus 15 from its
 * flag bits, and parses the diagnose bytes. COM objects are created before and released after each
 * controller access, so they live only for that call. SetParticipantState switches one
 * participant's outputs active or passive the same way.
 */
using System;
using System.IO;
using Microsoft.Win32;
using Marshal = System.Runtime.InteropServices.Marshal;
using PrimaryInterOp.Cross3Krc;

namespace BelneVel.BusDiagnosis
{
	/// <summary>
	/// Summary description for BusDiagnosisLib.
	/// </summary>
	public class BusDiagnosisLib
	{
		private static KrcServiceFactory ksf;
		private static ICKSyncIo2 syncIO;
		private static ICKSyncVar2 syncVar;
		private static BusData busData;

		private static void CreateComObjects()
		{
			if(ksf == null)
				ksf = new KrcServiceFactory();
			if(syncVar==null)
			{
				syncVar = (ICKSyncVar2) ksf.GetService("WBC_KrcLib.SyncVar", "BusDiagnosisLib");
			}

			if(syncIO==null)
			{
				syncIO = (ICKSyncIo2) ksf.GetService("WBC_KrcLib.SyncIo", "BusDiagnosisLib");
			}
		}

		/// <summary>
		/// Releases only what is a COM object; without COM there is nothing to release.
		/// </summary>
		private static void ReleaseComObjects()
		{
			if(Marshal.IsComObject(syncIO))
				Marshal.ReleaseComObject(syncIO);
			syncIO=null;
			if(Marshal.IsComObject(syncVar))
				Marshal.ReleaseComObject(syncVar);
			syncVar = null;
			if(Marshal.IsComObject(ksf))
				Marshal.ReleaseComObject(ksf);
			ksf = null;
		}


		public static BusData GetBusData()
		{
			return GetBusData(false);
		}


		/// <summary>
		/// With a cached result and no refresh, returns the cache without touching the controller;
		/// refresh drops it first.
		/// </summary>
		public static BusData GetBusData(bool refresh)
		{
			if(refresh)
				busData = null;

			if(busData!=null)
				return busData;

			CreateComObjects();
			int BusState = 0x00;
			try
			{
				string  busStateText = syncVar.ShowVar("$BUS_STATE");
				BusState = int.Parse(busStateText);
			}
			catch
			{}
		
			// A missing or non-numeric state leaves 0, so a parsing failure counts as no bus
			// found.
			if(BusState>0)
			{
				// Bit 0x0002 is checked first, so a state of 0x8002 reads bus 1; 0x8000 alone
				// reads bus 15.
				if((BusState & 0x0002) == 0x0002)
				{
					busData = GetBusData(1);
				}
				else if((BusState & 0x8000) == 0x8000)
				{ 
					busData = GetBusData(15);
				}
				else
				{
					busData = new BusData(null);
				}
			}
			else
			{
				busData  = new BusData(null);
			}
			// The result is cached even when no bus was found, so later calls without refresh
			// return it.
			ReleaseComObjects();
			return busData;
		}
		
		private static BusData GetBusData(int bus)
		{
			return new BusData(GetByteStream(bus));

	
		}


		private static ByteStream GetByteStream(int bus)
		{
			try
			{
				object Result = syncIO.IoBusDiagnose (bus, 0 );
				return new ByteStream((byte[]) Result);
			}
			catch(Exception)
			{
				// Any failure of the diagnose call or the cast yields null, which BusData turns
				// into NoBusFound.
				return null;
			}
		}




		private static void WriteLogFile(byte[] result)
		{
			string fileName = DateTime.Now.ToLongTimeString();
			string file = @"c:\"+fileName.Replace(':','-')+".log";
			StreamWriter sw = File.CreateText(file);

			for(int i=0;i<result.Length;i++)
			{
				sw.Write(result[i].ToString("X2")+" ");
			}
			sw.Close();			
		}

		private static byte[] GetDebugByteStream()
		{
			RegistryKey r = Registry.LocalMachine;
			RegistryKey r2 = r.OpenSubKey (@"software\landalia roboter gmbh\landalia bof\ocx control's\Busdiagnosis");
			return (byte[]) r2.GetValue("Debug");
		}
	
		public static void SetParticipantState(int busNumber, int participant, bool newState)
		{
			CreateComObjects();

			if(newState)
			{
				syncIO.IoControl( EKIOControl.IoOutActiv, busNumber, participant);
			}
			else
			{
				syncIO.IoControl( EKIOControl.IoOutPassiv, busNumber, participant );
			}
			ReleaseComObjects();
		}

	}
}
