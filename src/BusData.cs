/*
 * Parses a bus diagnosis dump into a bus type, a list of parameter names and one row of typed
 * parameters per participant. The constructor must read in a fixed order: a two-byte type, a
 * two-byte participant count, a two-byte parameter count, the names, then the participant rows,
 * because each step sizes or consumes what the next needs. A null stream yields NoBusFound with
 * null participants and names.
 */
using System;

namespace BelneVel.BusDiagnosis
{
	/// <summary>
	/// Summary description for BusData.
	/// </summary>
	public class BusData
	{
		public enum Types : int { NoBusFound = 0x00, IBS_ISA = 0x01, PFBMS = 0x0b, IBS_PCI = 0x0f  };

		private Types type;
		private string[] paramNames;
		private Participant[] participants;


		public BusData(ByteStream byteStream)
		{
			if(byteStream==null)
			{
				CreateDummyData();
			}
			else
			{
				ReadType(byteStream);
				ReadCountParticipants(byteStream);
				ReadCountParams(byteStream);
				ReadParamNames(byteStream);
				ReadParticipants(byteStream);
			}

		}
		private void CreateDummyData()
		{
			type=Types.NoBusFound;
			participants = null;
		}

		private void  ReadType(ByteStream byteStream)
		{
			int v1 = byteStream.NextValue;
			int v2 = byteStream.NextValue;
			// Counts are big-endian: bytes 0x00, 0x0f give 0*256+15 = 15, IBS_PCI; a value outside
			// the enum is kept as a bare number.
			int sum = v1*0x0100+v2;
			type = (Types) sum;	
		}

		private void  ReadCountParticipants(ByteStream byteStream)
		{
			int v1 = byteStream.NextValue;
			int v2 = byteStream.NextValue;
			int sum = v1*0x0100+v2;
			// Past the end both bytes read -1, so a dump cut short here counts no participants.
			participants = new Participant[Math.Max(sum, 0)];	
		}

		private void  ReadCountParams(ByteStream byteStream)
		{
			int v1 = byteStream.NextValue;
			int v2 = byteStream.NextValue;
			int sum = v1*0x0100+v2;
			// The parameter count sizes both the name list and every participant row; zero gives
			// empty rows.
			paramNames = new string[Math.Max(sum, 0)];	
		}

		private void ReadParamNames(ByteStream byteStream)
		{
			for(int i=0;i<paramNames.Length;i++)
			{
				// Each name is prefixed by a type byte, read here only to step past it so
				// StringParam begins at the length byte.
				Param.Types type = byteStream.NextType;
				StringParam p = new StringParam(byteStream);
				paramNames[i] = p.ToString();
			}
		}

		private void ReadParticipants(ByteStream byteStream)
		{
			for(int i=0;i<participants.Length;i++)
			{
				participants[i] = new Participant();
				// Every participant gets one parameter per name, read in name order, each preceded
				// by its own type byte.
				participants[i].Params = new Param[paramNames.Length];
				for(int j=0;j<paramNames.Length;j++)
				{
					Param.Types type = byteStream.NextType;
					switch (type)
					{
						case Param.Types.Bool:
							participants [i].Params[j] = new BoolParam(byteStream);
							break;
						case Param.Types.Byte:
							participants [i].Params[j] = new ByteParam(byteStream);
							break;
						case Param.Types.Word:
							participants [i].Params[j] = new WordParam(byteStream);
							break;
						case Param.Types.Word2:
							participants [i].Params[j] = new Word2Param(byteStream);
							break;
						case Param.Types.DWord:
							participants [i].Params[j] = new DWordParam(byteStream);
							break;
						case Param.Types.String:
							participants [i].Params[j] = new StringParam(byteStream);
							break;
						// An unknown type code reads no value bytes and leaves a plain Param whose
						// text is fixed.
						default:
							participants [i].Params[j] = new Param();
							break;
					}
				}
			}
		}

		public Types Type
		{
			get
			{
				return type;
			}
		}

		public string[] ParamNames
		{
			get
			{
				return paramNames;
			}
		}

		public Participant[] Participants
		{
			get
			{
				return participants;
			}
		}



	}
}
