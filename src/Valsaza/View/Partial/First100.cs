/*
 * Draws a First 100 corner banner and, unless sync is false, posts the player's social id and
 * device id to the server's log endpoint. The request callback parses the reply into the static
 * respData and hands processResponse to App.f100Run. processResponse then draws one of three
 * states: a voucher count with a button that opens the voucher panel, a claim count with a login
 * button, or a connection error. Every sprite is added and removed through the parentAdd and
 * parentRemove delegates, so the banner lives in whichever view supplied them.
 */
using UnityEngine;

using System;
using System.IO;

using BestHTTP;

using Soomla.Profile;


using Valsaza.Lib.JParticle;
using Valsaza.Lib.JParticle.Motion;
using Valsaza.Lib.JParticle.Animate;
using Valsaza.Lib.View;
using Valsaza.Lib.View.Background;

namespace Valsaza.View.Partial
{
	public class First100
    {
        FLabel _f100;
        FSprite _topTriangle;
        static OnRequestFinishedDelegate ci;

        /// <summary>
        /// Only "left" changes this value. processResponse turns it into a sign of -1 or +1 that
        /// mirrors every horizontal offset.
        /// </summary>
        private string placement = "right";
        private Action<FNode> parentAdd;
        private Action<FNode> parentRemove;
        private static bool _SoomlaEventAdded=false;
        private FLabel lblMessage;
        private FLabel lblAction;
        private FButton btn;
        public static JSONObject respData;
        private JSONObject vouchers;
        private FSprite vouchersPlatform;
        private FButton vouchersPlatformBtn;
        private FButton clickHereBtn;
        private FButton linkButton;
        /// <summary>
        /// Holds the labels of the open voucher panel. It starts as ten empty slots and is replaced
        /// by an array sized to the voucher count each time the panel opens.
        /// </summary>
        private FLabel[] vLabels = new FLabel[10];

        public First100() { }
        public First100(Action<FNode> AddChild, Action<FNode> RemoveChild, string side="right", bool sync= true)
        {

            parentAdd = AddChild;
            parentRemove = RemoveChild;

            // The side string is also part of the sprite name, so each side needs its own corner
            // art.
            _topTriangle = new FSprite("corner-yellow-" + side);
            _topTriangle.width *= 1.35f;
            _topTriangle.height *= 1.35f;
            AddChild(_topTriangle);

            _f100 = new FLabel("Aller40", "First 100");
            AddChild(_f100);

            // Anchors the scaled triangle in the top-right corner, with its centre half its size
            // in from the top and right edges.
            _topTriangle.y = Futile.screen.halfHeight - _topTriangle.height / 2;
            _topTriangle.x = Futile.screen.halfWidth - _topTriangle.width / 2;

            _f100.y = _topTriangle.y + _topTriangle.height / 2 - 10;
            _f100.x = _topTriangle.x + _f100.textRect.width / 2 - 20;

            // Only "left" mirrors the positions, by negating x about the centre origin; any other
            // side value stays on the right.
            if (side == "left")
            {
                _f100.x *= -1;
                _topTriangle.x *= -1;
                placement = side;
            }

            if (sync)
            {
                // This stays empty when the player is not logged in, and the request then carries
                // an empty fbId alongside the device id.
                string fbId = String.Empty;
                if (SoomlaProfile.IsLoggedIn(Provider.FACEBOOK))
                {

                    // Web player builds read the id from FB.UserId; other platforms read it from
                    // the stored Soomla profile.
                    if (Application.platform == RuntimePlatform.WindowsWebPlayer ||
                    Application.platform == RuntimePlatform.OSXWebPlayer)
                    {
                        fbId = FB.UserId;
                    }
                    else
                    {
                        fbId = SoomlaProfile.GetStoredUserProfile(Provider.FACEBOOK).ProfileId;
                    }
                    
                }

                OnRequestFinishedDelegate fin = (originalRequest, response) =>
                {
                    Debug.Log(originalRequest);
                    Debug.Log(response);

                    // Nothing is drawn inside the callback. It only stores processResponse in
                    // App.f100Run and the parsed reply in respData, which that method reads.
                    App.f100Run = processResponse;

                    // respData is static, so every instance shares the latest reply.
                    // A failed request gives no response, which shows "Connection Error".
                    respData = response == null ? null : JSONObject.Create(response.DataAsText);
                };

                HTTPRequest req = new HTTPRequest(new Uri(Constants.SERVER+"log"), HTTPMethods.Post, false, true, fin);

                req.AddField("hash", "YOUR_APP_HASH");
                req.AddField("fbId", fbId);
                req.AddField("device", WWW.EscapeURL(Func.GetUniqueID()));

                HTTPManager.SendRequest(req);
            }
        }

        /// <summary>
        /// Chooses one of three displays from respData. The vouchers case is checked first, so a
        /// reply that has both vouchers and cnt shows vouchers.
        /// </summary>
        void processResponse()
        {
            float sign = (placement=="left")?-1:1;

            if (respData != null && respData.HasField("vouchers"))
            {
                vouchers = respData.GetField("vouchers");
                string vCount = vouchers.Count.ToString();

                lblMessage = new FLabel("Aller31", "You have " + vCount + " vouchers.");
                lblMessage.y = _f100.y - _f100.textRect.height / 2 - 8;
                // With the triangle at x 400 and a 200-wide message, the right side gives 400 +
                // 100 - 43 = 457. On the left the triangle sits at -400 and the sign flips, giving
                // -457, a mirror image.
                lblMessage.x = _topTriangle.x + lblMessage.textRect.width / 2 * sign - 43 * sign;
                parentAdd(lblMessage);

                lblAction = new FLabel("Aller31", "Show");
                lblAction.y = lblMessage.y - lblMessage.textRect.height - 5;
                lblAction.x = lblMessage.x - 10*sign;
                parentAdd(lblAction);

                btn = new FButton("medal-inactive");
                btn.y = lblAction.y - 20;
                btn.x = lblAction.x + 30*sign;
                btn.SignalRelease += ShowVouchers;
                parentAdd(btn);

                // Clearing respData after drawing means a second call without a fresh reply falls
                // through to Connection Error.
                respData = null;
                return;
            }

            if (respData!=null && respData.HasField("cnt"))
            {
                string vCount = respData.GetField("cnt").ToString();

                lblMessage = new FLabel("Aller31", "Claim " + vCount + " vouchers.");
                lblMessage.y = _f100.y - _f100.textRect.height / 2 - 8;
                lblMessage.x = _topTriangle.x + lblMessage.textRect.width / 2 * sign - 35 * sign;
                parentAdd(lblMessage);

                lblAction = new FLabel("Aller31", "Login");
                lblAction.y = lblMessage.y - lblMessage.textRect.height - 5;
                lblAction.x = lblMessage.x - 10 * sign;
                parentAdd(lblAction);

                btn = new FButton("facebook");
                btn.y = lblAction.y - 20;
                btn.x = lblAction.x + 30 * sign;
                btn.SignalRelease += SocialMediaClick;
                parentAdd(btn);

                respData = null;
                return;
            }


            // Reached when the request failed and respData is null, or when the reply had neither
            // field.
            lblMessage = new FLabel("Aller26", "Connection Error");
            lblMessage.y = _f100.y - _f100.textRect.height / 2 - 8;
            lblMessage.x = _topTriangle.x + lblMessage.textRect.width / 2 * sign - 35 * sign;
            parentAdd(lblMessage);
                
        }

        /// <summary>
        /// SocialMediaClick subscribes this to ProfileEvents.OnLoginFinished. It sends the whole
        /// profile as JSON, the login payload and the device id to the fb-login endpoint. The reply
        /// is only logged, as Null when there is none.
        /// </summary>
        public static void _pushEventLoginFinished(UserProfile userProfile, string payload)
        {
            OnRequestFinishedDelegate fin = (originalRequest, response) =>
            {
                Debug.Log(originalRequest.ToString());
                Debug.Log(response == null ? "Null" : response.DataAsText);
            };

            HTTPRequest req = new HTTPRequest(new Uri(Constants.SERVER+"fb-login"), HTTPMethods.Post, false, true, fin);

            req.AddField("hash", "YOUR_APP_HASH");
            req.AddField("fbObj", userProfile.toJSONObject().ToString());
            req.AddField("payload", payload);
            req.AddField("device", WWW.EscapeURL(Func.GetUniqueID()));

            HTTPManager.SendRequest(req);
        }

        private void SocialMediaClick(FButton btn)
        {
            // Does nothing when the player is already logged in.
            if (!SoomlaProfile.IsLoggedIn(Provider.FACEBOOK))
            {
                // Static, so no click on any banner subscribes the static handler more than once.
                if (!_SoomlaEventAdded)
                {
                    ProfileEvents.OnLoginFinished += _pushEventLoginFinished;
                    _SoomlaEventAdded = true;
                }

                SoomlaProfile.Login(Provider.FACEBOOK);
            }
        }

        private void ShowVouchers(FButton btn)
        {
            // A panel already open is closed first, so only one is ever shown.
            if (vouchersPlatform != null) CloseVouchers(btn);

            vouchersPlatform = new FSprite("vouchers_display");
            vouchersPlatform.x = 0;
            vouchersPlatform.y = 0;

            // The panel is centred on the screen origin. The close button sits inside its
            // top-right corner, 2 units below the top edge and 6 in from the right.
            vouchersPlatformBtn = new FButton("close");
            vouchersPlatformBtn.y = vouchersPlatform.height / 2 - vouchersPlatformBtn.sprite.height / 2 - 2;
            vouchersPlatformBtn.x = vouchersPlatform.width / 2 - vouchersPlatformBtn.sprite.width / 2 - 6;
            vouchersPlatformBtn.SignalRelease += CloseVouchers;

            parentAdd(vouchersPlatform);
            parentAdd(vouchersPlatformBtn);

            float startPoint = vouchersPlatform.height / 2 - 10;
            bool hasLink = false;

            if (vouchers != null)
            {
                // vLabels is resized to the voucher count, so CloseVouchers removes exactly the
                // labels made here.
                vLabels = new FLabel[vouchers.Count];
                for (int i = 0; i < vouchers.Count; i++)
                {
                    // Each element's ToString gives its JSON text, which keeps the quotes around a
                    // string, so the quotes are stripped before display.
                    string vName = vouchers[i].ToString().Replace("\"", string.Empty);

                    FLabel s = new FLabel("Aller26", vName);
                    // Labels run downward from 10 units below the panel's top, each one its text
                    // height plus 5 below the previous.
                    s.y = startPoint - (i) * (s.textRect.height + 5);
                    // This expression reduces to 0, which centres each label. A 400-wide panel and
                    // 100-wide text give -200 + 50 + 150 = 0.
                    s.x = ((-vouchersPlatform.width / 2 + s.textRect.width / 2) + ((vouchersPlatform.width - s.textRect.width) / 2));

                    parentAdd(s);
                    vLabels[i] = s;
                    hasLink = true;
                }
            }

            // hasLink is set only inside the loop, so an empty voucher list shows no click-here
            // button.
            if (hasLink)
            {
                clickHereBtn = new FButton("click.here");
                // The button's centre is its own height plus 5 above the panel's bottom edge,
                // which leaves half its height plus 5 of gap beneath it.
                clickHereBtn.y = vouchersPlatform.y - vouchersPlatform.height / 2 + clickHereBtn.sprite.height+5;
                clickHereBtn.x = ((-vouchersPlatform.width / 2 + clickHereBtn.sprite.width / 2) + ((vouchersPlatform.width - clickHereBtn.sprite.width) / 2));

                parentAdd(clickHereBtn);
                clickHereBtn.SignalRelease += openPopUp;

                // Kept in linkButton so that CloseVouchers can remove it.
                linkButton = clickHereBtn;
            }
        }

        /// <summary>
        /// Opens a fixed booking help page in the system browser.
        /// </summary>
        void openPopUp(FButton btn)
        {
            Application.OpenURL("http://www.booking.example/en/how-to-book/booking-online");
        }


        /// <summary>
        /// The null check skips slots that were never filled, such as the initial ten-slot array
        /// when no panel has been shown yet.
        /// </summary>
        private void CloseVouchers(FButton btn)
        {
            parentRemove(vouchersPlatformBtn);
            parentRemove(vouchersPlatform);

            for (int i = 0; i < vLabels.Length;i++)
            {
                if (vLabels[i] != null)
                {
                    parentRemove(vLabels[i]);
                }
            }

            if (linkButton != null)
            {
                parentRemove(linkButton);
            }
        }

	}
}
