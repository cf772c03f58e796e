/* Stand-in for user32.dll's EnumDisplayDevices, the one function of Windows' display enumeration that
   the hardware survey calls (HardwareSurvey.cs, GetDesktopMonitorDeviceId). The machine it describes
   has one display adapter, the primary one on the desktop, with one monitor on it. The module imports
   it with the Ansi charset, which Mono resolves to EnumDisplayDevicesA. Built by gcc to libuser32.so
   beside the module; the module's .dll.config maps user32.dll here. */
#include <string.h>
#include <strings.h>

typedef struct {
	unsigned int cb;
	char DeviceName[32];
	char DeviceString[128];
	unsigned int StateFlags;
	char DeviceID[128];
	char DeviceKey[128];
} DISPLAY_DEVICEA;

/* Adapters have no parent; a monitor's parent is its adapter's device name. */
static const struct {
	const char *Parent, *Name, *String;
	unsigned int StateFlags;
	const char *ID;
} Devices[] = {
	/* DISPLAY_DEVICE_ATTACHED_TO_DESKTOP | DISPLAY_DEVICE_PRIMARY_DEVICE */
	{ NULL, "\\\\.\\DISPLAY1", "Stand-in Display Adapter", 0x1 | 0x4, "PCI\\VEN_0000&DEV_0000" },
	/* DISPLAY_DEVICE_ACTIVE | DISPLAY_DEVICE_ATTACHED */
	{ "\\\\.\\DISPLAY1", "\\\\.\\DISPLAY1\\Monitor0", "Generic PnP Monitor", 0x1 | 0x2,
		"MONITOR\\STB0001\\{4d36e96e-e325-11ce-bfc1-08002be10318}\\0000" },
};

/* With no device name, the iDevNum-th adapter; with an adapter's name, its iDevNum-th monitor.
   Returns 0 past the last one. */
int EnumDisplayDevicesA(const char *lpDevice, unsigned int iDevNum, DISPLAY_DEVICEA *lpDisplayDevice, unsigned int dwFlags)
{
	unsigned int i, Found = 0;
	for (i = 0; i < sizeof(Devices) / sizeof(Devices[0]); i++)
	{
		if (lpDevice == NULL ? Devices[i].Parent != NULL : (Devices[i].Parent == NULL || strcasecmp(Devices[i].Parent, lpDevice) != 0))
		{
			continue;
		}
		if (Found++ != iDevNum)
		{
			continue;
		}
		memset(lpDisplayDevice->DeviceName, 0, sizeof(DISPLAY_DEVICEA) - sizeof(lpDisplayDevice->cb));
		strcpy(lpDisplayDevice->DeviceName, Devices[i].Name);
		strcpy(lpDisplayDevice->DeviceString, Devices[i].String);
		lpDisplayDevice->StateFlags = Devices[i].StateFlags;
		strcpy(lpDisplayDevice->DeviceID, Devices[i].ID);
		return 1;
	}
	return 0;
}
