/*
 * Points the app rater's update prompt at the update-prompt configuration kept in the
 * server-driven knobs, which is read fresh on every access.
 */
using pririto.storage;

public class SolitaireAppRaterComponent : AppRaterComponent {
    public SolitaireAppRaterComponent (string gameName, string gameObjectName) : base(gameName, gameObjectName) {
        componentName = "SolitaireAppRaterComponent";
    }

    public override JsonDictionary UpdatePromptConfig {
        get { return App.Storage.getKnobs().getUpdatePromptConfiguration(); }
    }
}
