/*
 * Holds bindable state for a list of library actions: the selected action, the action and tag
 * collections, a name, a tag, a time, and loading and refresh flags. Each setter except Id's
 * returns early on an unchanged value and otherwise raises a change notification through the base
 * class, so bound views react only to real changes.
 */
using EfficiencyTool.Common.Extends;
using System;
using System.Collections.Generic;

namespace EfficiencyTool.Models.Windows
{
    public class ActionLibraryModel : NotifyPropertyChanged
    {
        private string actionName;

        public string ActionName
        {
            get { return actionName; }
            set {
                // String == compares text by value, so assigning equal text raises no event, while
                // null and "" count as different.
                if (actionName == value)
                    return;
                actionName = value;
                OnPropertyChanged(nameof(ActionName));
            }
        }

        private ActionLibraryInfo action;

        public ActionLibraryInfo Action
        {
            get { return action; }
            set { 
                // The static object.Equals accepts null on either side and uses the type's own
                // Equals override if it has one.
                if(Equals(action, value))
                    return;
                action = value;
                OnPropertyChanged(nameof(Action));
            }
        }

        private Stylet.BindableCollection<ActionLibraryInfo> actions;

        public Stylet.BindableCollection<ActionLibraryInfo> Actions
        {
            get { return actions; }
            set { 
                if(actions == value) 
                    return;
                actions = value;
                OnPropertyChanged(nameof(Actions));
            }
        }

        private bool isCanRefresh;

        public bool IsCanRefresh
        {
            get { return isCanRefresh; }
            set {
                if(isCanRefresh == value)
                    return;
                isCanRefresh = value;
                OnPropertyChanged(nameof(IsCanRefresh));
            }
        }

        /// <summary>
        /// Backing fields are set directly here, so construction raises no notifications; Action,
        /// Tag and Id start as null, and Time starts as default(DateTime).
        /// </summary>
        public ActionLibraryModel()
        {
            actionName = "";
            actions = new Stylet.BindableCollection<ActionLibraryInfo>();
            isCanRefresh = true;
            tags = new Stylet.BindableCollection<EditActionTagInfo>();
        }

        /// <summary>
        /// Static, so every instance shares one list, and replacing it through the setter raises no
        /// notification.
        /// </summary>
        private static List<ActionLibraryInfo> actionList = new List<ActionLibraryInfo>();

        public static List<ActionLibraryInfo> ActionList
        {
            get { return actionList; }
            set { actionList = value; }
        }


        private bool loading;

        public bool Loading
        {
            get { return loading; }
            set { 
                if(loading == value)
                    return;
                loading = value;
                OnPropertyChanged(nameof(Loading));
            }
        }

        private DateTime time;

        public DateTime Time
        {
            get { return time; }
            set { 
                // DateTime equality compares ticks only, so a value differing only in Kind is
                // treated as unchanged.
                if(time == value) 
                    return;
                time = value;
                OnPropertyChanged(nameof(Time));
            }
        }

        private string tag;

        public string Tag
        {
            get { return tag; }
            set { 
                if(tag == value) 
                    return;
                tag = value;
                OnPropertyChanged(nameof(Tag));
            }
        }

        private Stylet.BindableCollection<EditActionTagInfo> tags;

        public Stylet.BindableCollection<EditActionTagInfo> Tags
        {
            get { return tags; }
            set { 
                if(tags == value) 
                    return;
                tags = value;
                OnPropertyChanged(nameof(Tags));
            }
        }

        private string id;

        /// <summary>
        /// Unlike the other properties, Id raises no notification, so a bound view does not see
        /// changes to it.
        /// </summary>
        public string Id
        {
            get { return id; }
            set { id = value; }
        }


    }
}
