using System;
using System.Linq;
using System.Reflection;
using InstrumentViewInterface;
using System.Collections.Generic;

namespace InstrumentView.Helpers
{
	/// <summary>
	/// Lazily created singleton that loads every "*lib.dll" in the Libraries folder beside the
	/// executable and maps each supported instrument type to the assembly that declared it.
	/// </summary>
	class DllLoader
	{
		public static string AssemblyDirectory
		{
			get
			{
				string assemblyLocation = Assembly.GetExecutingAssembly().CodeBase;
				UriBuilder uri = new UriBuilder(assemblyLocation);
				string path = Uri.UnescapeDataString(uri.Path);
				return System.IO.Path.GetDirectoryName(path);
			}
		}

		static DllLoader _instance = null;
		static Dictionary<string, Assembly> _assemblies;
		static List<iLibraryInformation> _libInfo;
		private string _rememberedSessionLib = string.Empty;

		DllLoader()
		{
			_assemblies = new Dictionary<string, Assembly>();
			_libInfo = new List<iLibraryInformation>();
			// Throws if the Libraries folder does not exist, and that exception is not caught
			// here.
			string[] libDllFiles = System.IO.Directory.GetFiles(System.IO.Path.Combine(AssemblyDirectory, "Libraries")).Where(f => f.EndsWith("lib.dll", StringComparison.OrdinalIgnoreCase)).ToArray();
			foreach (string libDllFile in libDllFiles)
			{
				try
				{
					// A library that fails to load or construct is logged and skipped, so the rest
					// still load.
					Assembly loadedAssembly = Assembly.LoadFrom(libDllFile);
					iLibraryInformation pluginInfo = GetInstanceFromAssembly<iLibraryInformation>(loadedAssembly);
					if (pluginInfo != null)
					{
						string[] types = pluginInfo.GetSupportedInstrumentTypes();
						// The library info is kept even when all of its types were already claimed
						// by an earlier library.
						_libInfo.Add(pluginInfo);
						foreach (var type in types)
						{
							// The first library to claim an instrument type wins; later duplicates
							// are logged and ignored.
							if (!_assemblies.ContainsKey(type))
							{
								_assemblies.Add(type, loadedAssembly);
							}
							else
								Log.Error(this.GetType(), new InvalidOperationException("trying to add a library (" + type + ") that already exists"));
						}
					}
				}
				catch (Exception ex)
				{
					Log.Error(this.GetType(), ex);
				}
			}
		}

		/// <summary>
		/// Not synchronized, so concurrent first calls could each build a loader and reload the
		/// libraries.
		/// </summary>
		private static void EnsureInstantiated()
		{
			if (_instance == null)
			{
				_instance = new DllLoader();
			}
		}

		public static string ShowInstrumentSelection()
		{
			EnsureInstantiated();
			return String.Empty;
		}

		public static string SelectInstrumentType()
		{
			EnsureInstantiated();
			// Order of precedence: the configured default family, then the remembered session
			// library, then the only loaded library, and otherwise the empty result of the
			// selection step.
			if (!String.IsNullOrWhiteSpace(SettingsHelper.GetDefaultInstrumentFamily()))
				return SettingsHelper.GetDefaultInstrumentFamily();
			if (!String.IsNullOrWhiteSpace(_instance._rememberedSessionLib))
				return _instance._rememberedSessionLib;
			if (_libInfo.Count == 1)
				return _libInfo.First().GetSupportedInstrumentTypes()[0];

			return ShowInstrumentSelection();
		}

		/// <summary>
		/// Gets the specified interface instance, based on instrumentType that was passed to the dll loader.
		/// 
		/// If no library supports the instrument type, a warning will be logged and the method will return the default value.
		/// If the library does not implement the interface, a TypeNotInLibraryException is thrown.
		/// 
		/// If you call this function without passing a string for instrument type,
		/// the instrument type is taken from the settings, the current session or the only loaded library.
		/// </summary>
		/// <typeparam name="T">The interface type that you want to instantiate</typeparam>
		/// <param name="instrumentType">the instrument type string which that library must support</param>
		/// <returns></returns>
		public static T GetInstance<T>(string instrumentType = "")
		{
			EnsureInstantiated();
			if (String.IsNullOrWhiteSpace(instrumentType))
				instrumentType = SelectInstrumentType();

			if (!_assemblies.ContainsKey(instrumentType))
			{
				Log.Warn(typeof(DllLoader), "Instrument type {0} not supported by any library!", instrumentType);
				return default(T);
			}

			_instance._rememberedSessionLib = instrumentType;
			Assembly instrumentAssembly = _assemblies[instrumentType];
			// Takes the first exported type assignable to T, which can be T itself if the library
			// exports that interface; CreateInstance then fails on it.
			Type typeToCreate = instrumentAssembly.GetExportedTypes().FirstOrDefault(x => typeof(T).IsAssignableFrom(x));
			if (typeToCreate == null)
			{
				throw new TypeNotInLibraryException();
			}
			T plugin = (T)Activator.CreateInstance(typeToCreate);
			return plugin;
		}

		public static bool InstrumentTypeIsSupported(string instrumentType = "")
		{
			EnsureInstantiated();
			if (String.IsNullOrWhiteSpace(instrumentType))
				instrumentType = SelectInstrumentType();

			if (_assemblies.ContainsKey(instrumentType))
				return true;
			else
				return false;
		}

		public static T GetInstanceFromAssembly<T>(Assembly target)
		{
			Type typeToCreate = target.GetExportedTypes().FirstOrDefault(x => typeof(T).IsAssignableFrom(x));
			if (typeToCreate == null)
				return default(T);

			// Interfaces assignable to T are skipped, but only the first match is checked, so a
			// later concrete class is never tried.
			if (typeToCreate.IsInterface)
				return default(T);

			// The type needs a public parameterless constructor.
			T plugin = (T)Activator.CreateInstance(typeToCreate);
			return plugin;
		}

		/// <summary>
		/// Gets an instance of the first exported type that implements the given interface,
		/// from the library of the selected instrument type.
		/// Returns null if no library supports the instrument type or no such type exists.
		/// </summary>
		/// <param name="iface"></param>
		/// <returns></returns>
		public static object GetInstance(Type iface)
		{
			EnsureInstantiated();
			// Unlike the generic overload, this always uses the selected instrument type.
			string instrument = SelectInstrumentType();

			if (!_assemblies.ContainsKey(instrument))
			{
				Log.Warn(typeof(DllLoader), "Instrument type {0} not supported by any library!", instrument);
				return null;
			}
			Assembly instrumentAssembly = _assemblies[instrument];
			Type typeobj = instrumentAssembly.GetExportedTypes().Where(x => iface.IsAssignableFrom(x)).FirstOrDefault();
			if (typeobj == null) return null;

			object plugin = Activator.CreateInstance(typeobj);
			return plugin;
		}

		public static object GetInstance(string instrumentType, Type iface)
		{
			EnsureInstantiated();
			if (!_assemblies.ContainsKey(instrumentType))
			{
				Log.Warn(typeof(DllLoader), "Instrument type {0} not supported by any library!", instrumentType);
				return null;
			}
			Assembly instrumentAssembly = _assemblies[instrumentType];
			Type typeobj = instrumentAssembly.GetExportedTypes().Where(x => iface.IsAssignableFrom(x)).FirstOrDefault();
			if (typeobj == null) return null;

			object plugin = Activator.CreateInstance(typeobj);
			return plugin;
		}

		public static bool MyInterfaceFilter(Type typeObj, Object criteriaObj)
		{
			if (typeObj.ToString() == criteriaObj.ToString())
				return true;
			else
				return false;
		}
	}
}
