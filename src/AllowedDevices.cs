/*
 * Decides whether the running device is an in-house test device and remembers the answer.
 * CompanyDevice checks the editor first, then the device id from DeviceIdPlugin against deviceIds,
 * then the hardware address against allowedAddresses, and stores the first computed result in
 * cached and cachedValue through ReturnType. AllowedId builds a display string on top of that
 * check, so it shares the same cache.
 */
using System;
using System.Collections.Generic;
using System.Linq;

public class AllowedDevices
{
    /// <summary>
    /// Matched with StringComparer.OrdinalIgnoreCase in CompanyDevice, so entries written in lower
    /// case still match. An entry without separators matches only an address string in that same
    /// form, because the comparison ignores case and nothing else.
    /// </summary>
    public static readonly List<string> allowedAddresses = new List<string>()
    {
    	"0A:00:00:00:00:01",
        "0A:00:00:00:00:02",
        "0A:00:00:00:00:03",
        "0A:00:00:00:00:04",
        "0a:00:00:00:00:05",
        "0a:00:00:00:00:06",
        "0A:00:00:00:00:07",
        "0A:00:00:00:00:08",
        "0A:00:00:00:00:09",
		"0A:00:00:00:00:0A",
        "0A:00:00:00:00:0B",
        "0A:00:00:00:00:0C",
        "0A:00:00:00:00:0D",
        "0A:00:00:00:00:0E",
        "0A:00:00:00:00:0F",
        "0A:00:00:00:00:10",
        "0A:00:00:00:00:11",
        "0A:00:00:00:00:12",
        "0A:00:00:00:00:13",
        "0A:00:00:00:00:11",
        "0A:00:00:00:00:15",
        "0A:00:00:00:00:16",
        "0A:00:00:00:00:17",
        "0A:00:00:00:00:18",
        "0A:00:00:00:00:19",
        "0A:00:00:00:00:1A",
        "0A:00:00:00:00:1B",
        "0A:00:00:00:00:1C",
        "0A:00:00:00:00:1D",
        "0A:00:00:00:00:1E",
        "0A:00:00:00:00:1F",
        "0A:00:00:00:00:20",
        "0A:00:00:00:00:21",
        "0A:00:00:00:00:22",
        "0A:00:00:00:00:23",
        "0A:00:00:00:00:24",
        "0A:00:00:00:00:25",
        "0A:00:00:00:00:26",
        "0A:00:00:00:00:27",
        "0A:00:00:00:00:28",
        "0A:00:00:00:00:29",
        "0A:00:00:00:00:2A",
        "0A:00:00:00:00:2B",
        "0A:00:00:00:00:2C",
        "0A:00:00:00:00:2D",
        "0A:00:00:00:00:2E",
        "0A:00:00:00:00:2F",
        "0A:00:00:00:00:30",
        "0A:00:00:00:00:31",
        "0A:00:00:00:00:32",
        "0A:00:00:00:00:33",
        "0A:00:00:00:00:34",
        "0A:00:00:00:00:35",
        "0A:00:00:00:00:36",
        "0A:00:00:00:00:37",
        "0A:00:00:00:00:38",
        "0A:00:00:00:00:39",
        "0A:00:00:00:00:3A",
        "0A:00:00:00:00:3B",
        "0A:00:00:00:00:3C",
        "0A:00:00:00:00:3D",
        "0A:00:00:00:00:3E",
        "0A:00:00:00:00:3F",
        "0A:00:00:00:00:40",
        "0A:00:00:00:00:41",
		"0a:00:00:00:00:42",
		"0A:00:00:00:00:43",
		"0A:00:00:00:00:44",
		"0A:00:00:00:00:1B",
		"0A:00:00:00:00:27",
		"0A:00:00:00:00:3C",
		"0A0000000048"
    };
	
	/// <summary>
	/// Only the field reference is readonly here and in allowedAddresses; the lists themselves can
	/// still be added to or cleared by any caller.
	/// </summary>
	public static readonly List<string> allowedIDFAs = new List<string>()
	{
		"00000000-0000-4000-8000-000000000001",
		"00000000-0000-4000-8000-000000000002",
		"00000000-0000-4000-8000-000000000003",
		"00000000-0000-4000-8000-000000000004",
		"00000000-0000-4000-8000-000000000005",
		"00000000-0000-4000-8000-000000000006",
		"00000000-0000-4000-8000-000000000007",
		"00000000-0000-4000-8000-000000000008",
		"00000000-0000-4000-8000-000000000009",
		"00000000-0000-4000-8000-000000000010",
		"00000000-0000-4000-8000-000000000011",
		"00000000-0000-4000-8000-000000000012",
		"00000000-0000-4000-8000-000000000013",
		"00000000-0000-4000-8000-000000000014",
		"00000000-0000-4000-8000-000000000015",
		"00000000-0000-4000-8000-000000000016",
		"00000000-0000-4000-8000-000000000017",
		"00000000-0000-4000-8000-000000000018",
		"00000000-0000-4000-8000-000000000019",
		"00000000-0000-4000-8000-000000000020",
		"00000000-0000-4000-8000-000000000021",
		"00000000-0000-4000-8000-000000000022",
		"00000000-0000-4000-8000-000000000023",
		"00000000-0000-4000-8000-000000000024",
		"00000000-0000-4000-8000-000000000025",
		"00000000-0000-4000-8000-000000000026",
		"00000000-0000-4000-8000-000000000027",
		"00000000-0000-4000-8000-000000000021",
		"00000000-0000-4000-8000-000000000029",
		"00000000-0000-4000-8000-000000000030",
		"00000000-0000-4000-8000-000000000031",
		"00000000-0000-4000-8000-000000000032",
		"00000000-0000-4000-8000-000000000033",
		"00000000-0000-4000-8000-000000000034",
		"00000000-0000-4000-8000-000000000030",
		"00000000-0000-4000-8000-000000000036",
	};

    /// <summary>
    /// Compared with List.Contains, so a device id must match an entry exactly, including case;
    /// this is the first check after the editor test.
    /// </summary>
    static List<string> deviceIds = new List<string>()
    {
        "an-0000000000000001",
        "an-0000000000000002", "an-0000000000000003", "an-0000000000000004", "an-0000000000000005",
        "an-0000000000000006", "an-0000000000000007", "an-0000000000000008", "an-0000000000000009",
        "an-0000000000000010", "an-0000000000000011", "an-0000000000000012", "an-0000000000000013",
        "an-0000000000000014", "an-0000000000000015", "an-0000000000000016", "an-0000000000000017",
        "an-0000000000000018", "an-0000000000000019", "an-0000000000000020", "an-0000000000000021",
        "an-0000000000000022", "an-0000000000000023"
    };

    /// <summary>
    /// Set once by ReturnType; after that CompanyDevice returns cachedValue without asking
    /// DeviceIdPlugin again, so the answer stays fixed for the rest of the process.
    /// </summary>
    static bool cached = false;
    static bool cachedValue = false;

    public static void Init(List<string> allowedDeviceIds)
    {
    }

    public static bool CompanyDevice()
    {
        // The editor returns true before the cache is read or written, so editor runs never set
        // cached.
        if( UnityEngine.Application.isEditor )
            return true;

        if (cached)
            return cachedValue;

        string foo = DeviceIdPlugin.GetDeviceId();

        bool AndroidAllowed = deviceIds.Contains(foo);

        // A device-id match skips the hardware address lookup and is cached as true.
        if (AndroidAllowed)
            return ReturnType(true);

        // The upper-cased address is then compared ignoring case: a device reporting
        // 0A:00:00:00:00:42 matches the lower-case list entry 0a:00:00:00:00:42.
        string mac = DeviceIdPlugin.GetMacAddress().ToUpper();
        bool IOSAllowed = allowedAddresses.Contains(mac, StringComparer.OrdinalIgnoreCase);

        // A miss on both checks is cached as false, so later changes in what the plugin reports
        // are not seen.
        return ReturnType(IOSAllowed);
    }

    static bool  ReturnType(bool value)
    {
        // Writes the value before the flag and then returns it; every non-editor exit from
        // CompanyDevice goes through here.
        cachedValue = value;
        cached = true;

        return cachedValue;
    }

    public static string AllowedId {
        get
        {
            // Shares CompanyDevice's cache; in the editor this is always true, so the address is
            // reported there too.
            if (!CompanyDevice())
                return "AllowedId: None";

            // Reports the hardware address even when the device was accepted by its device id
            // rather than by its address.
            return string.Format("AllowedId: mac {0}",
                DeviceIdPlugin.GetMacAddress().ToUpper());
        }
    }
}
