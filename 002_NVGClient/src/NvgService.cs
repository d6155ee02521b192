// The NVG service: its contract, its WCF client, and the NATO Vector Graphics (NVG) types that it
// carries, serialised with the XmlSerializer. The types stand in the global namespace, as Form1
// tells the items apart by their bare type names.
using System;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.Threading;
using System.Xml.Serialization;

/// <summary>
/// The NVG service contract.
/// </summary>
[ServiceContract(Namespace = NvgNamespace.Wsdl)]
public interface INvgService
{
    /// <summary>What the service offers: the list of its layers.</summary>
    [OperationContract, XmlSerializerFormat]
    NvgCapabilitiesType GetCapabilities();

    /// <summary>The items of the layer that the filter selects.</summary>
    [OperationContract, XmlSerializerFormat]
    nvgType GetNvg(NvgFilterType filter);
}

/// <summary>
/// The WCF client of the NVG service.
/// </summary>
public class NvgServiceClient : ClientBase<INvgService>, INvgService
{
    public NvgServiceClient(Binding binding, EndpointAddress remoteAddress)
        : base(binding, remoteAddress)
    {
    }

    public NvgCapabilitiesType GetCapabilities()
    {
        return Call(() => Channel.GetCapabilities());
    }

    public nvgType GetNvg(NvgFilterType filter)
    {
        return Call(() => Channel.GetNvg(filter));
    }

    /// <summary>
    /// Makes a call with no synchronization context: Mono's HTTP channel may hand its reply to the
    /// window's context, which waits for the call, and the call then runs into its timeout.
    /// </summary>
    private static T Call<T>(Func<T> call)
    {
        SynchronizationContext context = SynchronizationContext.Current;
        SynchronizationContext.SetSynchronizationContext(null);
        try
        {
            return call();
        }
        finally
        {
            SynchronizationContext.SetSynchronizationContext(context);
        }
    }
}

/// <summary>XML namespaces of the service and of NVG.</summary>
public static class NvgNamespace
{
    public const string Wsdl = "http://tide.act.nato.int/wsdl/2009/nvg";
    public const string Nvg = "http://tide.act.nato.int/schemas/2009/10/nvg";
}

/// <summary>The capabilities of the service.</summary>
[XmlType(Namespace = NvgNamespace.Nvg)]
public class NvgCapabilitiesType
{
    [XmlElement("select", typeof(SelectType))]
    public CapabilityItemType[] Items;
}

/// <summary>One capability, named by its id.</summary>
[XmlType(Namespace = NvgNamespace.Nvg)]
[XmlInclude(typeof(SelectType))]
public class CapabilityItemType
{
    [XmlAttribute]
    public string id;
}

/// <summary>A choice among values; "files" chooses a layer.</summary>
[XmlType(Namespace = NvgNamespace.Nvg)]
public class SelectType : CapabilityItemType
{
    [XmlElement("value")]
    public SelectValueType[] values;
}

/// <summary>One value of a select.</summary>
[XmlType(Namespace = NvgNamespace.Nvg)]
public class SelectValueType
{
    [XmlAttribute]
    public string id;
}

/// <summary>The filter of a GetNvg request.</summary>
[XmlType(Namespace = NvgNamespace.Nvg)]
public class NvgFilterType
{
    [XmlElement("selectResponse", typeof(SelectResponseType))]
    public object[] Items;
}

/// <summary>The values chosen of the select named by refid.</summary>
[XmlType(Namespace = NvgNamespace.Nvg)]
public class SelectResponseType
{
    [XmlAttribute]
    public string refid;

    [XmlElement("selected")]
    public string[] selected;
}

/// <summary>An NVG document: its items.</summary>
[XmlType(Namespace = NvgNamespace.Nvg)]
[XmlRoot("nvg", Namespace = NvgNamespace.Nvg)]
public class nvgType
{
    [XmlElement("arrow", typeof(arrowType))]
    [XmlElement("multipoint", typeof(multipointType))]
    [XmlElement("point", typeof(pointType))]
    [XmlElement("polygon", typeof(polygonType))]
    [XmlElement("polyline", typeof(polylineType))]
    public object[] Items;
}

/// <summary>An arrow: a symbol drawn between two points of its "x,y" list.</summary>
[XmlType(Namespace = NvgNamespace.Nvg)]
public class arrowType
{
    [XmlAttribute] public string symbol;
    [XmlAttribute] public string label;
    [XmlAttribute] public string modifiers;
    [XmlAttribute] public double width;
    [XmlAttribute] public string[] points;
}

/// <summary>A tactical graphic of several points.</summary>
[XmlType(Namespace = NvgNamespace.Nvg)]
public class multipointType
{
    [XmlAttribute] public string symbol;
    [XmlAttribute] public string label;
    [XmlAttribute] public string modifiers;
    [XmlAttribute] public string[] points;
}

/// <summary>A line through its points.</summary>
[XmlType(Namespace = NvgNamespace.Nvg)]
public class polylineType
{
    [XmlAttribute] public string symbol;
    [XmlAttribute] public string label;
    [XmlAttribute] public string modifiers;
    [XmlAttribute] public string[] points;
}

/// <summary>An area bounded by its points.</summary>
[XmlType(Namespace = NvgNamespace.Nvg)]
public class polygonType
{
    [XmlAttribute] public string symbol;
    [XmlAttribute] public string label;
    [XmlAttribute] public string modifiers;
    [XmlAttribute] public string[] points;
}

/// <summary>A point symbol; with "B=" among its modifiers, a unit.</summary>
[XmlType(Namespace = NvgNamespace.Nvg)]
public class pointType
{
    [XmlAttribute] public string symbol;
    [XmlAttribute] public string label;
    [XmlAttribute] public string modifiers;
    [XmlAttribute] public double x;
    [XmlAttribute] public double y;
}
