namespace QuadeTra.LiveStats.RemoteData.Publisher {
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resource {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resource() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("QuadeTra.LiveStats.RemoteData.Publisher.Resource", typeof(Resource).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        internal static string DEBUG_TopicCreated {
            get {
                return ResourceManager.GetString("DEBUG_TopicCreated", resourceCulture);
            }
        }
        
        internal static string DEBUG_TopicCreationFailed {
            get {
                return ResourceManager.GetString("DEBUG_TopicCreationFailed", resourceCulture);
            }
        }
        
        internal static string ERROR_ChannelIsClosed {
            get {
                return ResourceManager.GetString("ERROR_ChannelIsClosed", resourceCulture);
            }
        }

        internal static string ERROR_CouldNotStartPublishing {
            get {
                return ResourceManager.GetString("ERROR_CouldNotStartPublishing", resourceCulture);
            }
        }
        
        internal static string ERROR_CouldNotStopPublishing {
            get {
                return ResourceManager.GetString("ERROR_CouldNotStopPublishing", resourceCulture);
            }
        }

        internal static string ERROR_PublishingMatchState {
            get {
                return ResourceManager.GetString("ERROR_PublishingMatchState", resourceCulture);
            }
        }
        
        internal static string ERROR_WhenHandling {
            get {
                return ResourceManager.GetString("ERROR_WhenHandling", resourceCulture);
            }
        }
        
        internal static string EXCEPTION_StopPublishing {
            get {
                return ResourceManager.GetString("EXCEPTION_StopPublishing", resourceCulture);
            }
        }
        
        internal static string EXCEPTION_UnhandledExceptionWhenProcessing {
            get {
                return ResourceManager.GetString("EXCEPTION_UnhandledExceptionWhenProcessing", resourceCulture);
            }
        }
        
        internal static string INFO_PublishingAlreadyStarted {
            get {
                return ResourceManager.GetString("INFO_PublishingAlreadyStarted", resourceCulture);
            }
        }
        
        internal static string INFO_PublishingStopped {
            get {
                return ResourceManager.GetString("INFO_PublishingStopped", resourceCulture);
            }
        }
        
        internal static string INFO_StartPublishing {
            get {
                return ResourceManager.GetString("INFO_StartPublishing", resourceCulture);
            }
        }
        
        internal static string WARN_ProcessingHasAlreadyStarted {
            get {
                return ResourceManager.GetString("WARN_ProcessingHasAlreadyStarted", resourceCulture);
            }
        }
    }
}
