/*
 * Declares platform identifiers: hardware board IDs, screen resolution presets, processor
 * architecture and CPU model, with HW_ID and CPUType ending in an Unknow member. The last three
 * enums number members implicitly from zero, so inserting a member shifts every later value.
 */
namespace Calleno.MMICommon.PlatformEnum
{
    public enum HW_ID
    {
        _3A6Av1         = 0,
        _3A6Av2         = 1,
        _3B6Bv1         = 2,
        _3B6Bv2         = 3,
        _30GM           = 4,
        _HHB            = 5,
        _21A            = 6,
        _11B            = 7,
        _21AH           = 8,
        _HC             = 9,
        _FC             = 10,
        _4in1           = 11,
        _FCM3           = 12,
        Unknow          = 13,
    }

   public enum ScrResolution
    {
        E800x600 = 0,
        E1024x768,
        E800x480,
        Custom,
    }

   public enum PlatformType
   {
       X86 = 0,
       ARM,
   }

   public enum CPUType
   {
       Win32   = 0,
       AM35x   ,
       AM335x  ,
       AM3354  , 
       ATOM    ,
       LX      ,
       PCA6773 ,
       VX      ,
       iMX6    ,
       Unknow  ,
   }
}
