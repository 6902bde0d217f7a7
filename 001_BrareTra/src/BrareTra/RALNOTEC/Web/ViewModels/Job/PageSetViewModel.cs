/*
 * Holds the figures for one paper size: how many black-and-white and colour pages it has, and its
 * size stored twice, as display strings and as decimal Width and Height. The class has no logic,
 * only fields behind plain get/set properties.
 */
namespace BrareTra.RALNOTEC.Web.ViewModels.Job
{
    public class PageSetViewModel
    {
        private string sizeName;
        /// <summary>
        /// Page counts are plain ints with no validation attribute, so any value, including zero or
        /// a negative one, is stored as given.
        /// </summary>
        private int bwPages;
        private int colorPages;
        /// <summary>
        /// The display strings are kept apart from the decimal Width and Height, and nothing here
        /// keeps them in step: setting Width leaves DisplayWidth unchanged.
        /// </summary>
        private string displayWidth;
        private string displayHeight;
        private decimal width;
        private decimal height;
        public string SizeName
        {
            get
            {
                return this.sizeName;
            }

            set
            {
                this.sizeName = value;
            }
        }

        public int BWPages
        {
            get
            {
                return this.bwPages;
            }

            set
            {
                this.bwPages = value;
            }
        }

        public int ColorPages
        {
            get
            {
                return this.colorPages;
            }

            set
            {
                this.colorPages = value;
            }
        }

        public string DisplayWidth
        {
            get
            {
                return this.displayWidth;
            }

            set
            {
                this.displayWidth = value;
            }
        }

        public string DisplayHeight
        {
            get
            {
                return this.displayHeight;
            }

            set
            {
                this.displayHeight = value;
            }
        }

        public decimal Width
        {
            get
            {
                return this.width;
            }

            set
            {
                this.width = value;
            }
        }

        public decimal Height
        {
            get
            {
                return this.height;
            }

            set
            {
                this.height = value;
            }
        }
    }
}
