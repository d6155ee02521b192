// Stand-in for the NVG server, which is not part of this project: a WCF service at
// http://127.0.0.1:8080/NvgService/wsc, through the client's own service contract, that serves the
// NVG files (*.nvg) of a folder, one layer a file, named by the file name.
using System;
using System.IO;
using System.ServiceModel;
using System.Threading;
using System.Xml.Serialization;

namespace Stubs
{
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single, UseSynchronizationContext = false)]
    public class NvgServer : INvgService
    {
        public const string Address = "http://127.0.0.1:8080/NvgService/wsc";

        private readonly string folder;

        public NvgServer(string folder)
        {
            this.folder = Path.GetFullPath(folder);
        }

        /// <summary>A select "files" whose values are the layers of the folder.</summary>
        public NvgCapabilitiesType GetCapabilities()
        {
            string[] files = Directory.GetFiles(folder, "*.nvg");
            Array.Sort(files, StringComparer.Ordinal);
            SelectType select = new SelectType { id = "files", values = new SelectValueType[files.Length] };
            for (int i = 0; i < files.Length; i++)
                select.values[i] = new SelectValueType { id = Path.GetFileNameWithoutExtension(files[i]) };
            return new NvgCapabilitiesType { Items = new CapabilityItemType[] { select } };
        }

        /// <summary>The items of the layer that the filter's "files" response selects.</summary>
        public nvgType GetNvg(NvgFilterType filter)
        {
            foreach (object item in filter.Items ?? new object[0])
            {
                SelectResponseType response = item as SelectResponseType;
                if (response == null || response.refid != "files" || response.selected == null || response.selected.Length == 0)
                    continue;
                string layer = response.selected[0];
                string path = Path.Combine(folder, layer + ".nvg");
                if (layer.IndexOfAny(Path.GetInvalidFileNameChars()) >= 0 || !File.Exists(path))
                    throw new FaultException("No layer " + layer);
                using (FileStream stream = File.OpenRead(path))
                    return (nvgType)new XmlSerializer(typeof(nvgType)).Deserialize(stream);
            }
            throw new FaultException("The filter selects no layer");
        }

        public static ServiceHost Start(string folder)
        {
            WSHttpBinding binding = new WSHttpBinding(SecurityMode.None);
            binding.MaxReceivedMessageSize = int.MaxValue;
            ServiceHost host = new ServiceHost(new NvgServer(folder));
            host.AddServiceEndpoint(typeof(INvgService), binding, Address);
            host.Open();
            return host;
        }

        public static void Main(string[] args)
        {
            string folder = args.Length > 0 ? args[0] : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "layers");
            Start(folder);
            Console.WriteLine("NVG server stand-in: serving " + Path.GetFullPath(folder) + " at " + Address);
            new ManualResetEvent(false).WaitOne();
        }
    }
}
