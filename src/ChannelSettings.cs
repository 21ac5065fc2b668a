/*
 * Holds fixed settings that derive from SettingsBase: the theme comes from Defaults.Instance, the
 * group list starts with a single "default" entry, the item list starts empty, and every boolean
 * flag is a constant. The constructor creates both lists, and the getters hand out those same
 * instances, so callers fill or change them in place.
 */
using System.Collections.Generic;
using Android.Graphics;

namespace DalraVel
{
    public class ChannelSettings : SettingsBase
    {
        /// <summary>	Gets the current theme. </summary>
        ///
        /// <value>	The current theme. </value>
        public Theme CurrentTheme
        {
            get
            {
                // The theme is not stored here, so each read returns whatever Defaults.Instance
                // holds at that moment.
                return Defaults.Instance;
            }
        }

        private List<string> groupNames;
        /// <summary>	Gets the group names. </summary>
        ///
        /// <value>	The group names. </value>
        public List<string> GroupNames
        {
            get
            {
                // This returns the field itself, not a copy, so a caller adding or removing names
                // changes this object's groups.
                return groupNames;
            }
        }

        private List<ChildItem> items;
        /// <summary>	Gets the items. </summary>
        ///
        /// <value>	The items. </value>
        public List<ChildItem> Items
        {
            get
            {
                return items;
            }
        }

        /// <summary>
        /// The flags below have no setters and return constants: IsVisible, IsEnabled, IsFocusable
        /// and IsInteractive are true, and the rest are false.
        /// </summary>
        public bool IsCollapsible
        {
            get
            {
                return false;
            }
        }

        public bool IsHidden
        {
            get
            {
                return false;
            }
        }

        public bool IsReadOnly
        {
            get
            {
                return false;
            }
        }

        public bool HasShadow
        {
            get
            {
                return false;
            }
        }

        public bool ClipsChildren
        {
            get
            {
                return false;
            }
        }

        public bool IsAnimated
        {
            get
            {
                return false;
            }
        }

        public bool IsDismissable
        {
            get
            {
                return false;
            }
        }

        public bool IsVisible
        {
            get
            {
                return true;
            }
        }

        public bool IsEnabled
        {
            get
            {
                return true;
            }
        }

        public bool IsFocusable
        {
            get
            {
                return true;
            }
        }

        public bool IsSelected
        {
            get
            {
                return false;
            }
        }

        public bool IsExpanded
        {
            get
            {
                return false;
            }
        }

        public bool IsInteractive
        {
            get
            {
                return true;
            }
        }

        /// <summary>	Constructor. </summary>

        public ChannelSettings()
        {
            // "default" is the only group until a caller adds more through GroupNames.
            groupNames = new List<string>() { "default" };

            // Items starts empty, and callers add entries through the Items getter.
            items = new List<ChildItem>();
        }
    }
}
