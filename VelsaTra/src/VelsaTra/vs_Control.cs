using System.Linq;
using System.Net.NetworkInformation;
using UnityEngine;

namespace VelsaTra
{
    /// <summary>
    /// The licence state. The saved licence key is checked with the licence server on every call.
    /// </summary>
    public class vs_Control : MonoBehaviour
    {
        public enum ApplicationState { Unregistered, Registered }

        public static vs_Control My_Instance;
        // Opens the buy dialog.
        public GameObject BuyButton;

        void Awake()
        {
            My_Instance = this;
        }

        public ApplicationState RetriveData()
        {
            string key = PlayerPrefs.GetString("LicenceKey", "");
            if (key != "" && LicenceServer.Check(key, GetMACAddress()))
            {
                return ApplicationState.Registered;
            }
            return ApplicationState.Unregistered;
        }

        /// <summary>
        /// The address of the first network interface that is up and not the loopback.
        /// </summary>
        public string GetMACAddress()
        {
            NetworkInterface nic = NetworkInterface.GetAllNetworkInterfaces().FirstOrDefault(n => n.OperationalStatus == OperationalStatus.Up && n.NetworkInterfaceType != NetworkInterfaceType.Loopback);
            return nic == null ? "" : nic.GetPhysicalAddress().ToString();
        }
    }
}
