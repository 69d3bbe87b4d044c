/*
 * Three enums give fixed integer values to error results, function selectors and info kinds;
 * nothing here acts on them.
 */
namespace landetro.keys.decoder
{
    /// <summary>
    /// Every member is negative, running from -1 down to -6.
    /// </summary>
    public enum errorcodes
    {
        error           = -1,
        decodeerror     = -2,
        invalidkey      = -3,
        functionfailed  = -4,
        invalidparams   = -5,
        invalidfunction = -6
    };

    /// <summary>
    /// Values run from 0 to 13 with no gaps, and noop, at 0, is the default value of this enum.
    /// </summary>
    public enum functions
    {
        noop            = 0,
        isflagset       = 1,
        getevalperiod   = 2,
        ismcenabled     = 3,
        ismcexpired     = 4,
        getmcmonths     = 5,
        getpurchaseyear = 6,
        getpurchasemonth= 7,
        getpurchaseday  = 8,
        isunlimited     = 9,
        getnum          = 10,
        check           = 11,
        fnc_str_getguid = 12,
        fnc_isnfr       = 13
    };

    /// <summary>
    /// Values run from 0 to 11 with no gaps, so users is the default value of this enum.
    /// </summary>
    public enum infotypes
    {
        users       =  0,
        lines       =  1,
        sites       =  2,
        smsusers    =  3,
        servers     =  4,
        workstations=  5,
        computers   =  6,
        mailboxes   =  7,
        edition     =  8,
        upgmonths   =  9,
        ips         =  10,
        wksips      =  11
    };
}
