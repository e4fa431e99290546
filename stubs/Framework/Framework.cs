// Stand-in for the client framework that hosts the plugins (Torritix.Client.Framework): the
// plugin attribute, the plugins' base class and the host's agent. The framework itself is a host
// program and is not rebuilt; these let the library's code run.
namespace Torritix.Client.Framework.Common.Annotations
{
    /// <summary>
    /// Marks a class as a plugin, with its version; subclasses inherit it.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, Inherited = true)]
    public class PluginAttribute : Attribute
    {
        public PluginAttribute(string version)
        {
            Version = version;
        }

        public string Version { get; }
    }
}

namespace Torritix.Client.Framework.Common
{
    /// <summary>
    /// Base class of the framework's plugin objects.
    /// </summary>
    public abstract class DebugExProperty
    {
    }
}

namespace Torritix.Client.Framework.Interfaces
{
    /// <summary>
    /// The host's agent that plugins run in.
    /// </summary>
    public interface IAgent
    {
    }
}

namespace Torritix.Client.Framework.Agent
{
    using Torritix.Client.Framework.Interfaces;

    public static class AgentInstance
    {
        /// <summary>
        /// The running host's agent; null until a host sets it.
        /// </summary>
        public static IAgent Current { get; set; }
    }
}
