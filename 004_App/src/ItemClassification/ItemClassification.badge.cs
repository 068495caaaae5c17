using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Xml.Serialization;
using DevComponents.DotNetBar;
using Microsoft.Win32;

namespace ItemClassification
{
    /// <summary>
    /// A record for one product in a live-stream sales campaign, with a rule that sorts it into one
    /// of nine kinds.
    /// </summary>
    class ItemRecord
    {
        public enum ClassKind
        {
            Group1 = 1,
            Group2 = 2,
            Group3 = 3,
            Group4 = 4,
            Group5 = 5,
            Group6 = 6,
            Group7 = 7,
            Group8 = 8,
            Other = 9
        }

        /// <summary>
        /// The account is matched first and the category only refines inside two accounts. Other is
        /// the fallback when no account matches. Both texts are lowered before comparing, and a
        /// null TypeName or Description throws here.
        /// </summary>
        public ClassKind Classify()
        {
            string account = this.TypeName.ToLower();
            string category = this.Description.ToLower();
            if (account.Equals(SwhgXoAbe4fFDBcub5V.StringTable.YRbBRh3si7(259206)))
            {
                return ClassKind.Group1;
            }
            // The category check runs before the account's default, so Group6 wins over Group5
            // whenever the category contains the key.
            if (account.Equals(SwhgXoAbe4fFDBcub5V.StringTable.YRbBRh3si7(259234)))
            {
                if (category.Contains(SwhgXoAbe4fFDBcub5V.StringTable.YRbBRh3si7(259244)))
                {
                    return ClassKind.Group6;
                }
                return ClassKind.Group5;
            }
            if (account.Equals(SwhgXoAbe4fFDBcub5V.StringTable.YRbBRh3si7(259258)))
            {
                return ClassKind.Group7;
            }
            if (account.Equals(SwhgXoAbe4fFDBcub5V.StringTable.YRbBRh3si7(259270)))
            {
                // The order matters: a category containing both keys yields Group4, never Group3.
                if (category.Contains(SwhgXoAbe4fFDBcub5V.StringTable.YRbBRh3si7(259284)))
                {
                    return ClassKind.Group4;
                }
                if (category.Contains(SwhgXoAbe4fFDBcub5V.StringTable.YRbBRh3si7(259296)))
                {
                    return ClassKind.Group3;
                }
                return ClassKind.Group2;
            }
            if (account.Equals(SwhgXoAbe4fFDBcub5V.StringTable.YRbBRh3si7(259310)))
            {
                return ClassKind.Group8;
            }
            return ClassKind.Other;
        }

        public int AddedTime;
        public string Title;
        public double Weight;
        public string Label;
        public double Rating;
        public double Width;
        public string Source;
        public double Height;
        public double Depth;
        public string Notes;
        public double Price;
        public string Category;
        public string Description;
        public string Owner;
        public string Comment;
        public List<string> Tags;
        public double Amount;
        public double DailyInvestment;
        public string TypeName;
        public string Code;
        public ActionModels.ActionRecord CouponType;
        public float Ratio;
        public List<List<string>> Groups;
        public int ActionIndex;
        public double LossAmount;
        public ItemRecord()
        {
            Bootstrap.StartupHelper.Initialize();
            this.Tags = new List<string>();

            // Groups always starts with four empty inner lists, so callers can index 0 to 3
            // without adding any first.
            this.Groups = new List<List<string>>();
            this.Groups.Add(new List<string>());
            this.Groups.Add(new List<string>());
            this.Groups.Add(new List<string>());
            this.Groups.Add(new List<string>());

        }
    }
}
