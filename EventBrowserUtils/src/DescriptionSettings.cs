/*
 * Caches the description pane position in static state. The value is loaded lazily from the
 * NSESMSettings event browser settings and written back only when it has been changed through the
 * setter. Changes persist only when SaveDescriptionPosition is called.
 */
using System.Windows;

namespace EventBrowserUtils
{
    public class DescriptionSettings
    {
        private static DescriptionPositions descriptionPosition = DescriptionPositions.None;
        private static bool isDirty = false;
        
        public static DescriptionPositions DescriptionPosition
        {
            get 
            {
                // None serves as the "not loaded" marker. If the stored setting is itself None, or
                // None is assigned, the next read loads the setting again.
                if (DescriptionSettings.descriptionPosition == DescriptionPositions.None)
                {
                     DescriptionSettings.descriptionPosition = LoadDescriptionPosition();
                }
                return DescriptionSettings.descriptionPosition;
            }
            set
            {
                DescriptionSettings.descriptionPosition = value;
                isDirty = true;
            }
        }

        public static DescriptionPositions LoadDescriptionPosition()
        {

            // The stored integer is cast to the enum without a range check.
            return (DescriptionPositions)NSESMSettings.NSAdvancedSettings.NSEventBrowsers.O_EventBrowsers.DescriptionLocation;
        }


        public static void SaveDescriptionPosition()
        {
            try
            {
                // The flag is cleared before the write. If the write throws, the exception is
                // swallowed and the change is not retried unless the position is set again.
                if (isDirty)
                {
                    isDirty = false;
                    NSESMSettings.NSAdvancedSettings.NSEventBrowsers.O_EventBrowsers.DescriptionLocation = (int)DescriptionSettings.descriptionPosition;
                }
            }
            catch
            { 
            }
        }
    }
}
