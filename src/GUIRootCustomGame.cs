/*
 * Sets up the pre-battle screen from Game's player and mode settings, then starts the battle. Each
 * player's icon and options label show whether that slot is human or AI. In multiplayer the button
 * toggles the local ready flag and sends it to the other side, while Update mirrors the remote
 * player's flag. Whichever side then finds all players ready loads the battleground. Other modes
 * load it at once.
 */
using UnityEngine;

[RequireComponent(typeof(UIRoot))]
public class GUIRootCustomGame : MonoBehaviour
{
    #region Properties

    public UI2DSprite Player1HumanIndicator;
    public UI2DSprite Player2HumanIndicator;
    public Sprite HumanIndicatorSprite;
    public Sprite AIIndicatorSprite;
    public GameObject Player1ReadyIndicator;
    public GameObject Player2ReadyIndicator;
    public UILabel PlayOrReadyLabel;
    public UILabel Player1OptionsLabel;
    public UILabel Player2OptionsLabel;

    GameNetworkPlayer _remotePlayer;

    #endregion


    #region Unity Messages

    public  void Awake()
    {
        // The guard lets Init run only when no earlier scene has initialized Game, and it must run
        // before Start reads Game's settings.
        if (!Game.IsInitialized) { Game.Init(); }
    }

    public void Start()
    {
        Player1HumanIndicator.sprite2D = (Game.IsPlayer1Human) ? HumanIndicatorSprite : AIIndicatorSprite;
        Player2HumanIndicator.sprite2D = (Game.IsPlayer2Human) ? HumanIndicatorSprite : AIIndicatorSprite;
        PlayOrReadyLabel.text = (Game.GameMode == GameMode.Multiplayer) ? Localization.Get("BTN_READY") : Localization.Get("BTN_PLAY");
        Player1OptionsLabel.text = (Game.IsPlayer1Human) ? Localization.Get("LABEL_PLAYER_OPTIONS") : Localization.Get("LABEL_AI_OPTIONS");
        Player2OptionsLabel.text = (Game.IsPlayer2Human) ? Localization.Get("LABEL_PLAYER_OPTIONS") : Localization.Get("LABEL_AI_OPTIONS");

        // Cached once here. Update skips its ready check while this is null.
        _remotePlayer = Game.Network.RemotePlayer;
    }

    public void Update()
    {
        // Player Ready Indicator Handler for Multiplayer
        if (_remotePlayer != null && _remotePlayer.IsReady != Player2ReadyIndicator.activeSelf)
        {
            // The indicator's active state serves as the last remote state seen, so this block
            // runs once per change and not every frame. For example, when the remote player turns
            // ready the indicator is shown, and the battle loads if the local player is ready too.
            Player2ReadyIndicator.SetActive(_remotePlayer.IsReady);
            if (Game.Network.IsAllPlayersReady) { Game.LoadBattleground(); }
        }
    }

    #endregion


    #region UI Events

    public void BTN_PlayOrReady()
    {
        // Local multiplayer
        if (Game.GameMode == GameMode.Multiplayer)
        {
            // Pressing again un-readies the player, so the button toggles.
            bool isReady = (!Game.Network.LocalPlayer.IsReady);

            Game.Network.LocalPlayer.IsReady = isReady;
            var packet = new GameNetworkPacket(PacketType.PlayerReady);
            packet.Write(isReady);
            // The new state is sent so the other side's copy of this player updates.
            Game.Network.Send(packet);
            
            Player1ReadyIndicator.SetActive(isReady);

            if (Game.Network.IsAllPlayersReady) { Game.LoadBattleground(); }
        }
        // Campaign or skirmish game
        else { Game.LoadBattleground(); }
    }

    public void BTN_ReturnToMenu()
    {
        Game.LoadMenu();
    }

    public void BTN_ShowSpellInfoWindow()
    {
        // UIButton.current is the button that raised the event, and it must carry a
        // GUISpellWidget.
        var widget = UIButton.current.GetComponent<GUISpellWidget>();
        GUISpellInfoWindow.Show(widget.Spell, null);
    }

    #endregion
}
