/*
 * Mutable holder for a report name and a template id; both strings start null and are stored as
 * given.
 */
namespace VxSdkNet
{
    public class NewReport
    {
        private string _name;
        public string Name
        {
            get
            {
                return _name;
            }
            set
            {
                _name = value;
            }
        }

        private string _templateId;
        public string TemplateId
        {
            get
            {
                return _templateId;
            }
            set
            {
                _templateId = value;
            }
        }
    }
}
