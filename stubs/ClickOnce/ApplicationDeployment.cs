// Stand-in for ClickOnce deployment (System.Deployment.Application), which Mono does not have:
// Mono's System.Deployment.dll is empty. It answers as the framework does for a program that was
// not installed through ClickOnce, so the program's own version checks take their local path.
using System;

namespace System.Deployment.Application
{
    public class ApplicationDeployment
    {
        /// <summary>Always false: the program is started from its folder, not from a ClickOnce deployment.</summary>
        public static bool IsNetworkDeployed
        {
            get { return false; }
        }

        /// <summary>Like the framework, only a ClickOnce-deployed program has a current deployment.</summary>
        public static ApplicationDeployment CurrentDeployment
        {
            get { throw new InvalidDeploymentException("Application identity is not set."); }
        }

        public Version CurrentVersion
        {
            get { return null; }
        }

        public Uri UpdateLocation
        {
            get { return null; }
        }
    }

    public class InvalidDeploymentException : SystemException
    {
        public InvalidDeploymentException(string message) : base(message)
        {
        }
    }
}
