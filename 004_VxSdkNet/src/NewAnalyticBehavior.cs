/*
 * Gathers the fields for a new analytic behavior, reusing the behavior-type and object-type enums
 * nested in AnalyticBehavior and the ObjectCounter and ObjectZone geometry classes.
 */
namespace VxSdkNet
{
   public class NewAnalyticBehavior
   {
      // Properties
      public AnalyticBehavior.AnalyticBehaviorType BehaviorType { get; set; }

      public string Id { get; set; }

      public bool IsEnabled { get; set; }

      public string Name { get; set; }

      public ObjectCounter ObjectCounter { get; set; }

      public AnalyticBehavior.AnalyticObjectType ObjectType { get; set; }

      public ObjectZone ObjectZone { get; set; }

      public int Sensitivity { get; set; }

      public int Severity { get; set; }
   }
}
