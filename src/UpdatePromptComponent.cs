/*
 * Shows the update prompt from the server-supplied configuration each time server settings arrive,
 * on the first update and on every later one.
 */
using pririto.storage;

public class UpdatePromptComponent : AppComponent {
    public UpdatePromptComponent(string gameName, string gameObjectName) : base (gameName, gameObjectName) {
        componentName = "UpdatePromptComponent";
    }
    
	public override void onStartApp() {
		
	}

    public override void onInitialServerUpdate () {
        ShowUpdatePrompt();
    }

    public override void onServerUpdate () {
        ShowUpdatePrompt();
    }

    private void ShowUpdatePrompt () {
        UpdatePrompt.Init(UpdatePromptConfig);
    }

    /// <summary>
    /// Virtual so that subclasses can supply a different configuration; it is read from knobs
    /// storage on every call.
    /// </summary>
    public virtual JsonDictionary UpdatePromptConfig {
        get { return App.Storage.getKnobs().getUpdatePromptConfiguration(); }
    }
}
