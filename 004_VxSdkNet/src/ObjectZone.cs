/*
 * Holds a polygon zone as a list of grid points, built empty or from the first count vertices of a
 * native VxObjectZone.
 */
using System.Collections.Generic;
using VxSdk;

namespace VxSdkNet
{
   public class ObjectZone
   {
      public unsafe ObjectZone(VxObjectZone* vxObjectZone)
      {
         Vertices = new List<GridPoint>();

         for (var i = 0; i < vxObjectZone->count; i++)
            Vertices.Add(new GridPoint(&(vxObjectZone->vertices)[i]));
      }

      public ObjectZone()
      {
         Vertices = new List<GridPoint>();
      }

      public List<GridPoint> Vertices { get; set; }
   }
}
