/*
 * Describes a counting line from a start to an end grid point plus an intersection area, built
 * either empty or from a native VxObjectCounter reached through an unsafe pointer.
 */
using VxSdk;

namespace VxSdkNet
{
   public class ObjectCounter
   {
      /// <summary>
      /// The pointer must be valid and non-null; an area number with no named member is kept as its
      /// raw value.
      /// </summary>
      public unsafe ObjectCounter(VxObjectCounter* vxObjectCounter)
      {
         StartPoint = new GridPoint(&(vxObjectCounter->start_point));
         IntersectionArea = (IntersectionAreas)(vxObjectCounter->intersection_area);
         EndPoint = new GridPoint(&(vxObjectCounter->end_point));
      }

      /// <summary>
      /// Both points start as new GridPoints so they are never null; IntersectionArea defaults to
      /// Unknown (0).
      /// </summary>
      public ObjectCounter()
      {
         StartPoint = new GridPoint();
         EndPoint = new GridPoint();
      }

      public GridPoint EndPoint { get; set; }

      public IntersectionAreas IntersectionArea { get; set; }

      public GridPoint StartPoint { get; set; }

      public enum IntersectionAreas
      {
         Unknown = 0,
         EastboundLeft = 1,
         EastboundPedestrian = 2,
         EastboundRight = 3,
         EastboundThrough = 4,
         NorthboundLeft = 5,
         NorthboundPedestrian = 6,
         NorthboundRight = 7,
         NorthboundThrough = 8,
         SouthboundLeft = 9,
         SouthboundPedestrian = 10,
         SouthboundRight = 11,
         SouthboundThrough = 12,
         WestboundLeft = 13,
         WestboundPedestrian = 14,
         WestboundRight = 15,
         WestboundThrough = 16,
      }
   }
}
