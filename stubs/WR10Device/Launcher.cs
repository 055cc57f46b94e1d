// Stand-in for the real ZENREMEX WR10 instrument: the launcher. It puts the simulated instrument
// into HidSharp's device list and runs a program's entry point with it.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using HidSharp;

namespace WR10Device
{
    public static class Launcher
    {
        static readonly Dictionary<string, SimHidDevice> devices = new Dictionary<string, SimHidDevice>();
        static FilteredDeviceList list;

        /// <summary>
        /// Adds the instrument kept in stateDir to DeviceList.Local (set once, by reflection, to a
        /// FilteredDeviceList of simulated instruments) and returns it. The same folder gives the
        /// same instrument.
        /// </summary>
        public static HidDevice Register(string stateDir)
        {
            lock (devices)
            {
                string full = Path.GetFullPath(stateDir);
                SimHidDevice device;
                if (devices.TryGetValue(full, out device))
                    return device;
                device = new SimHidDevice(full, devices.Count + 1);
                devices.Add(full, device);
                if (list == null)
                {
                    list = new FilteredDeviceList();
                    typeof(DeviceList).GetProperty("Local").GetSetMethod(true).Invoke(null, new object[] { list });
                }
                list.Add(device);
                return device;
            }
        }

        public static int Main(string[] args)
        {
            if (args.Length == 0)
            {
                Console.Error.WriteLine("usage: mono WR10Device.exe <program.exe> [args]   (state folder: $WR10_DEVICE_DIR, default ./wr10-device)");
                return 2;
            }
            string dir = Environment.GetEnvironmentVariable("WR10_DEVICE_DIR");
            Register(string.IsNullOrEmpty(dir) ? Path.Combine(Environment.CurrentDirectory, "wr10-device") : dir);

            string programDir = Path.GetDirectoryName(Path.GetFullPath(args[0]));
            AppDomain.CurrentDomain.AssemblyResolve += (sender, e) =>
            {
                string candidate = Path.Combine(programDir, new AssemblyName(e.Name).Name + ".dll");
                return File.Exists(candidate) ? Assembly.LoadFrom(candidate) : null;
            };
            MethodInfo entry = Assembly.LoadFrom(args[0]).EntryPoint;
            object[] pass = entry.GetParameters().Length == 0 ? null : new object[] { args.Skip(1).ToArray() };
            object result = null;
            Exception error = null;
            Thread thread = new Thread(() =>
            {
                try
                {
                    result = entry.Invoke(null, pass);
                }
                catch (TargetInvocationException e)
                {
                    error = e.InnerException;
                }
            });
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            thread.Join();
            if (error != null)
            {
                Console.Error.WriteLine(error);
                return 1;
            }
            return result is int ? (int)result : 0;
        }
    }
}
