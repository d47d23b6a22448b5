/*
 * Maps the CLIENT_MANAGER values to display labels and to the components that implement them.
 * NameActions and NameManagers return label arrays in enum order, so index i of NameManagers
 * matches the value numbered i. addManager attaches the matching sync manager to a given
 * GameObject and returns it as IManager, or returns null for NONE.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using MIVIZA.Client.Melnonia;

namespace MIVIZA.Client
{
	public enum CLIENT_MANAGER
	{
		NONE,
		MELNONIA_SAMPLE_SYNC,
		MELNONIA_COMPLEX_SYNC
	}

	/// <summary>
	/// Настройки клиентской части: события по сценам и менеджеры клиента
	/// </summary>
	public class ClientDataSettings
	{
		public Dictionary<int, List<ACTION>> Actions { get; set; }
		public List<CLIENT_MANAGER> Managers { get; set; }
	}

	/// <summary>
	/// Параметры запроса к серверу Melnonia
	/// </summary>
	public class MelnoniaServerParams
	{
		public string RequestGameID { get; set; }
		public string RequestPaidType { get; set; }
		public string RequestStore { get; set; }
		public string RequestPlatform { get; set; }
		public string RequestVersion { get; set; }
	}

	public static class ClientsAdvert
	{
		public static string[] NameActions
		{
			get { return Enum.GetNames(typeof(ACTION)); }
		}

		public static string[] NameManagers
		{
			get
			{
				// The array length is the number of enum values, and each index is cast back to a
				// value. This works because the values run 0, 1, 2 without gaps. Index 0 (NONE)
				// gets the default label.
				string[] names = new string[Enum.GetValues(typeof(CLIENT_MANAGER)).Length];
				for (int i = 0; i < names.Length; i++)
				{
					names[i] = getNameManager((CLIENT_MANAGER)i);
				}
				return names;
			}
		}

		public static string getNameManager(CLIENT_MANAGER manager)
		{
			switch (manager)
			{
				case CLIENT_MANAGER.MELNONIA_SAMPLE_SYNC: return "Melnonia sample sync manager";
				case CLIENT_MANAGER.MELNONIA_COMPLEX_SYNC: return "Melnonia complex sync manager";
				default: return "!!!Defoult Manager";
			}
		}

		public static IManager addManager(GameObject container, CLIENT_MANAGER manager)
		{
			switch (manager)
			{
				case CLIENT_MANAGER.MELNONIA_SAMPLE_SYNC: return container.AddComponent<MelnoniaSampleSyncManager>();
				case CLIENT_MANAGER.MELNONIA_COMPLEX_SYNC: return container.AddComponent<MelnoniaComplexSyncManager>();
				default: return null;
			}
		}
	}
}
