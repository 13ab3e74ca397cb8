// Stand-in for the RemObjects Hydra framework (assembly RemObjects.Hydra.WPF), a host framework that
// no package registry serves. It is not the framework: it holds, plainly, only the types this module
// uses, so that a host can create the module's controller and plug-ins and join each wrapper to its
// plug-in through PluginInstance.
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace RemObjects.Hydra
{
    [AttributeUsage(AttributeTargets.Class)]
    public class PluginAttribute : Attribute { }

    [AttributeUsage(AttributeTargets.Class)]
    public class VisualPluginAttribute : Attribute { }

    [AttributeUsage(AttributeTargets.Class)]
    public class NonVisualPluginAttribute : Attribute { }

    [AttributeUsage(AttributeTargets.Class)]
    public class ModuleControllerAttribute : Attribute { }

    /// <summary>
    /// A plug-in without a user interface.
    /// </summary>
    public class NonVisualPlugin : Component { }

    /// <summary>
    /// The module's controller; the host takes its images from the two lists.
    /// </summary>
    public class ModuleController : Component
    {
        public ImageList LargeImages { get; set; }
        public ImageList SmallImages { get; set; }
    }
}

namespace RemObjects.Hydra.CrossPlatform
{
    /// <summary>
    /// Marks an interface that the host calls on a plug-in or its wrapper.
    /// </summary>
    public interface IHYCrossPlatformInterface { }

    /// <summary>
    /// Names the wrapper through which the host calls a visual plug-in.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class NeedsManagedWrapperAttribute : Attribute
    {
        public NeedsManagedWrapperAttribute(Type wrapperType)
        {
            WrapperType = wrapperType;
        }

        public Type WrapperType { get; }
    }
}

namespace RemObjects.Hydra.WPF
{
    /// <summary>
    /// A plug-in with a WPF user interface.
    /// </summary>
    public class VisualPlugin : System.Windows.Controls.UserControl { }
}

namespace RemObjects.Hydra.WPF.Internal
{
    /// <summary>
    /// The host's side of a visual plug-in: the host sets PluginInstance to the plug-in it created.
    /// </summary>
    public class VisualPluginWrapper
    {
        public VisualPlugin PluginInstance { get; set; }
    }
}
