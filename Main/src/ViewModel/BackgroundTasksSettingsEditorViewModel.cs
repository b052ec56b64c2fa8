/*
 * Sets the editor header text on construction and has no other state or behaviour.
 */
namespace Main.ViewModel
{
    public class BackgroundTasksSettingsEditorViewModel: BaseViewModel
    {
        public BackgroundTasksSettingsEditorViewModel(BaseViewModel owner): base(owner)
        {
            this.Header = "Background Tasks Settings Editor";
        }
    }
}
