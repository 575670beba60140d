/*
 * Carries presentation options (split-view role, navigation-stack behaviour and animation) inside
 * a bundle dictionary so they travel with navigation data. Each option is stored under its Keys
 * name as "Name:Value" text and parsed back from the part after the last colon. Write, Read and
 * CreateArgumentList pass straight to the same dictionary, so their entries sit beside the option
 * keys.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Linq;
using SelvaVan.Core.Utilities;
using MvvmCross.Core.Navigation;
using MvvmCross.Core.Platform;
using MvvmCross.Core.ViewModels;

namespace SelvaVan.Core
{
    public class Presentation : IMvxBundle
    {
        /// <summary>
        /// Dictionary keys come from each member's ToString text, for example "Animation".
        /// </summary>
        private enum Keys
        {
            SplitViewRole, NavigationStack, Animation
        };
        public enum SplitViewRoleValue
        {
            Master, Detail, NotApplicable = -1
        };
        public enum NavigationStackValue
        {
            /// <summary>
            /// Push, Replace and ReplaceIfNeeded take 0, 1 and 2; Reset is set to 3 and
            /// NotApplicable to -1.
            /// </summary>
            Push, Replace, ReplaceIfNeeded, NotApplicable = -1, Reset = 3
        };
        public enum AnimationValue
        {
            Default, Dissolve, None
        };

        /// <summary>
        /// A new instance stores NotApplicable for role and stack, so its getters return
        /// NotApplicable rather than the Master and Push defaults used for absent keys.
        /// </summary>
        public Presentation()
        {
            Data = new Dictionary<string, string>();
            SplitViewRole = SplitViewRoleValue.NotApplicable;
            Animation = AnimationValue.Default;
            NavigationStack = NavigationStackValue.NotApplicable;
        }
        
        /// <summary>
        /// Keeps the caller's dictionary instance itself, so the setters write into it; keys it
        /// lacks read as the getter defaults.
        /// </summary>
        public Presentation(IDictionary<String, String> values)
        {
            Data = values;
        }

        public NavigationStackValue NavigationStack
        {
            get
            {
                String value;
                Data.TryGetValue(Keys.NavigationStack.ToString(), out value);
                // A missing key yields Push, so an empty dictionary reads as Push, Master and
                // Default.
                if (value == null)
                    return NavigationStackValue.Push;
                // Example: stored "NavigationStack:Replace" splits on ':' and the last part,
                // "Replace", is passed to Enums.Parse.
                return Enums.Parse<NavigationStackValue>(value.ToString().Split(':').Last());
            }
            set
            {
                // The enum's ToString gives text such as "NavigationStack:Reset"; the getter
                // strips the prefix again.
                String stringValue = $"NavigationStack:{value}";
                Data[Keys.NavigationStack.ToString()] = stringValue;
            }
        }

        public SplitViewRoleValue SplitViewRole
        {
            get
            {
                String value;
                Data.TryGetValue(Keys.SplitViewRole.ToString(), out value);
                if (value == null)
                    return SplitViewRoleValue.Master;
                return Enums.Parse<SplitViewRoleValue>(value.ToString().Split(':').Last());
            }
            set
            {
                String stringValue = $"SplitViewRole:{value}";
                Data[Keys.SplitViewRole.ToString()] = stringValue;
            }
        }

        public AnimationValue Animation
        {
            get
            {
                String value;
                Data.TryGetValue(Keys.Animation.ToString(), out value);
                if (value == null)
                    return AnimationValue.Default;
                return Enums.Parse<AnimationValue>(value.ToString().Split(':').Last());
            }
            set
            {
                String stringValue = $"Animation:{value}";
                Data[Keys.Animation.ToString()] = stringValue;
            }
        }

        /// <summary>
        /// Only the constructors choose which dictionary backs the options and the bundle
        /// operations.
        /// </summary>
        public IDictionary<string, string> Data { get; private set; }
        
        public void Write(object toStore)
        {
            Data.Write(toStore);
        }

        public T Read<T>() where T : new()
        {
            return Data.Read<T>();
        }

        public object Read(Type type)
        {
            return Data.Read(type);
        }

        public IEnumerable<object> CreateArgumentList(IEnumerable<ParameterInfo> requiredParameters, string debugText)
        {
            return Data.CreateArgumentList(requiredParameters, debugText);
        }
    }
}
