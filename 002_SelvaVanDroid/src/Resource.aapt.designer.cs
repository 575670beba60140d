#pragma warning disable 1591

namespace SelvaVan.Droid
{
	/// <summary>
	///  The app resource ids the other Resource pieces lack, as aapt gives them for 002_SelvaVanDroid/Resources
	///  (ids pinned in Resources/values/public.xml). check-resources.sh fails when this piece differs from aapt.
	/// </summary>
	public partial class Resource
	{
		public partial class Attribute
		{
			// aapt resource value: 0x7f0101fb
			public const int MvxBind = 2130772475;

			// aapt resource value: 0x7f010220
			public const int dividerDrawable = 2130772512;

			// aapt resource value: 0x7f010218
			public const int drawableLeft = 2130772504;

			// aapt resource value: 0x7f010219
			public const int drawablePadding = 2130772505;

			// aapt resource value: 0x7f01021a
			public const int drawableRight = 2130772506;

			// aapt resource value: 0x7f01021b
			public const int drawableTint = 2130772507;

			// aapt resource value: 0x7f010221
			public const int endDateBackground = 2130772513;

			// aapt resource value: 0x7f010227
			public const int footerTemplate = 2130772519;

			// aapt resource value: 0x7f010228
			public const int headerTemplate = 2130772520;

			// aapt resource value: 0x7f01021c
			public const int htmlEnabled = 2130772508;

			// aapt resource value: 0x7f01021f
			public const int layout = 2130772511;

			// aapt resource value: 0x7f01021e
			public const int pageWidth = 2130772510;

			// aapt resource value: 0x7f010226
			public const int pieceStyle = 2130772518;

			// aapt resource value: 0x7f010229
			public const int sectionTemplate = 2130772521;

			// aapt resource value: 0x7f010222
			public const int startDateBackground = 2130772514;

			// aapt resource value: 0x7f010223
			public const int state_post_date = 2130772515;

			// aapt resource value: 0x7f010224
			public const int state_selectable_day = 2130772516;

			// aapt resource value: 0x7f010225
			public const int state_today = 2130772517;

			// aapt resource value: 0x7f01021d
			public const int tint = 2130772509;

			static Attribute()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}

			private Attribute()
			{
			}
		}
		
		public partial class Boolean
		{
			// aapt resource value: 0x7f090000
			public const int IsTablet = 2131296256;

			// aapt resource value: 0x7f090001
			public const int isTablet = 2131296257;

			// aapt resource value: 0x7f090002
			public const int windowIsLarge = 2131296258;

			static Boolean()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}

			private Boolean()
			{
			}
		}
		
		public partial class Color
		{
			// aapt resource value: 0x7f0c0061
			public const int aldevoBlue = 2131492961;

			// aapt resource value: 0x7f0c0062
			public const int aldevoGrayText = 2131492962;

			// aapt resource value: 0x7f0c0063
			public const int aldevoOrange = 2131492963;

			// aapt resource value: 0x7f0c0064
			public const int BackgroundContent = 2131492964;

			// aapt resource value: 0x7f0c0065
			public const int brandBlueLight = 2131492965;

			// aapt resource value: 0x7f0c0066
			public const int brandOrangeDark = 2131492966;

			// aapt resource value: 0x7f0c0067
			public const int calendar_text_color_selector = 2131492967;

			// aapt resource value: 0x7f0c0068
			public const int canvas_blue = 2131492968;

			// aapt resource value: 0x7f0c0069
			public const int charcoalGrey = 2131492969;

			// aapt resource value: 0x7f0c006a
			public const int colorBackgroundHome = 2131492970;

			// aapt resource value: 0x7f0c006b
			public const int colorBackgroundHomeMedium = 2131492971;

			// aapt resource value: 0x7f0c006c
			public const int colorBackgroundMedium = 2131492972;

			// aapt resource value: 0x7f0c006d
			public const int core_orange = 2131492973;

			// aapt resource value: 0x7f0c006e
			public const int ErrorRed = 2131492974;

			// aapt resource value: 0x7f0c006f
			public const int flagRed = 2131492975;

			// aapt resource value: 0x7f0c0070
			public const int fuchsia = 2131492976;

			// aapt resource value: 0x7f0c0071
			public const int green = 2131492977;

			// aapt resource value: 0x7f0c0072
			public const int GreenValid = 2131492978;

			// aapt resource value: 0x7f0c0073
			public const int lineColor = 2131492979;

			// aapt resource value: 0x7f0c0074
			public const int material_blue = 2131492980;

			// aapt resource value: 0x7f0c0075
			public const int primaryDarkColor = 2131492981;

			// aapt resource value: 0x7f0c0076
			public const int royal = 2131492982;

			// aapt resource value: 0x7f0c0060
			public const int travel_notification_date_highlight = 2131492960;

			// aapt resource value: 0x7f0c0077
			public const int UISecondaryColor2 = 2131492983;

			// aapt resource value: 0x7f0c0078
			public const int undo_color = 2131492984;

			static Color()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}

			private Color()
			{
			}
		}
		
		public partial class Dimension
		{
			// aapt resource value: 0x7f0d0000
			public const int CheckThinLength = 2131558400;

			// aapt resource value: 0x7f0d0001
			public const int grid_spacing = 2131558401;

			// aapt resource value: 0x7f0d0002
			public const int label_default_margin = 2131558402;

			// aapt resource value: 0x7f0d0003
			public const int MediumText = 2131558403;

			static Dimension()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}

			private Dimension()
			{
			}
		}
		
		public partial class Drawable
		{
			// aapt resource value: 0x7f020000
			public const int arrow_left = 2130837504;

			// aapt resource value: 0x7f020001
			public const int background_loan = 2130837505;

			// aapt resource value: 0x7f020002
			public const int background_primary = 2130837506;

			// aapt resource value: 0x7f020003
			public const int btn_back = 2130837507;

			// aapt resource value: 0x7f020004
			public const int canvas_touchpoint = 2130837508;

			// aapt resource value: 0x7f020005
			public const int check = 2130837509;

			// aapt resource value: 0x7f020006
			public const int common_bg_gradient = 2130837510;

			// aapt resource value: 0x7f020007
			public const int divider = 2130837511;

			// aapt resource value: 0x7f020008
			public const int divider_1 = 2130837512;

			// aapt resource value: 0x7f020009
			public const int divider_gray = 2130837513;

			// aapt resource value: 0x7f02000a
			public const int divider_line = 2130837514;

			// aapt resource value: 0x7f02000b
			public const int divider_transfer_manage = 2130837515;

			// aapt resource value: 0x7f02000c
			public const int fingerprint = 2130837516;

			// aapt resource value: 0x7f02000d
			public const int fp_icn_error = 2130837517;

			// aapt resource value: 0x7f02000e
			public const int fp_icn_success = 2130837518;

			// aapt resource value: 0x7f02000f
			public const int gradient_blue_menu = 2130837519;

			// aapt resource value: 0x7f020010
			public const int gradient_gray_menu = 2130837520;

			// aapt resource value: 0x7f020011
			public const int horizontal_separator_light_gray = 2130837521;

			// aapt resource value: 0x7f020012
			public const int ic_close = 2130837522;

			// aapt resource value: 0x7f020013
			public const int ic_close_white_24dp = 2130837523;

			// aapt resource value: 0x7f020014
			public const int ic_window_error = 2130837524;

			// aapt resource value: 0x7f020015
			public const int ico_divider_vertical = 2130837525;

			// aapt resource value: 0x7f020016
			public const int ico_map_pin = 2130837526;

			// aapt resource value: 0x7f020017
			public const int ico_statement_bg = 2130837527;

			// aapt resource value: 0x7f020018
			public const int icon_toolbar_close_blue = 2130837528;

			// aapt resource value: 0x7f020019
			public const int launch = 2130837529;

			// aapt resource value: 0x7f02001a
			public const int launch_screen = 2130837530;

			// aapt resource value: 0x7f02001b
			public const int line_divider = 2130837531;

			// aapt resource value: 0x7f02001c
			public const int line_transparent = 2130837532;

			// aapt resource value: 0x7f02001d
			public const int list_divider = 2130837533;

			// aapt resource value: 0x7f02001e
			public const int MainBackground = 2130837534;

			// aapt resource value: 0x7f02001f
			public const int pill_background_left_active = 2130837535;

			// aapt resource value: 0x7f020020
			public const int pill_background_right_active = 2130837536;

			// aapt resource value: 0x7f020021
			public const int range_end_vector = 2130837537;

			// aapt resource value: 0x7f020022
			public const int range_start_vector = 2130837538;

			// aapt resource value: 0x7f020023
			public const int rounded_divider = 2130837539;

			// aapt resource value: 0x7f020024
			public const int scrim_inverse = 2130837540;

			// aapt resource value: 0x7f020025
			public const int shadow_drop_bottom = 2130837541;

			// aapt resource value: 0x7f020026
			public const int shadow_drop_top = 2130837542;

			// aapt resource value: 0x7f020027
			public const int shape_check_invalid = 2130837543;

			// aapt resource value: 0x7f020028
			public const int shape_check_valid = 2130837544;

			// aapt resource value: 0x7f020029
			public const int splash = 2130837545;

			// aapt resource value: 0x7f02002a
			public const int x_gold_ico = 2130837546;

			// aapt resource value: 0x7f02002b
			public const int ic_action_close = 2130837547;

			static Drawable()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}

			private Drawable()
			{
			}
		}
		
		public partial class Font
		{
			// aapt resource value: 0x7f080000
			public const int lato_regular = 2131230720;

			static Font()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}

			private Font()
			{
			}
		}
		
		public partial class Id
		{
			// aapt resource value: 0x7f0e0178
			public const int account_list_item = 2131624312;

			// aapt resource value: 0x7f0e0179
			public const int accountDetailHeader = 2131624313;

			// aapt resource value: 0x7f0e017a
			public const int acct_bal_bal = 2131624314;

			// aapt resource value: 0x7f0e017b
			public const int acct_bal_label = 2131624315;

			// aapt resource value: 0x7f0e017c
			public const int acct_bal_wrapper = 2131624316;

			// aapt resource value: 0x7f0e017d
			public const int action_dashboard = 2131624317;

			// aapt resource value: 0x7f0e017e
			public const int action_more = 2131624318;

			// aapt resource value: 0x7f0e017f
			public const int action_payments = 2131624319;

			// aapt resource value: 0x7f0e0180
			public const int action_settings = 2131624320;

			// aapt resource value: 0x7f0e0181
			public const int action_transfer = 2131624321;

			// aapt resource value: 0x7f0e0182
			public const int aldevo_activity_content_frame = 2131624322;

			// aapt resource value: 0x7f0e0183
			public const int amount_from_edittext = 2131624323;

			// aapt resource value: 0x7f0e0184
			public const int amount_to_edittext = 2131624324;

			// aapt resource value: 0x7f0e0185
			public const int authcode_page = 2131624325;

			// aapt resource value: 0x7f0e0186
			public const int authCodeEditText = 2131624326;

			// aapt resource value: 0x7f0e0187
			public const int back = 2131624327;

			// aapt resource value: 0x7f0e0188
			public const int background_click_interceptor = 2131624328;

			// aapt resource value: 0x7f0e0189
			public const int bottom_navigation_view = 2131624329;

			// aapt resource value: 0x7f0e018a
			public const int bottomLeftBubble = 2131624330;

			// aapt resource value: 0x7f0e018b
			public const int btnLogin = 2131624331;

			// aapt resource value: 0x7f0e018c
			public const int btnTroubleLoggingIn = 2131624332;

			// aapt resource value: 0x7f0e018d
			public const int button_call_bank = 2131624333;

			// aapt resource value: 0x7f0e018e
			public const int calendar_view = 2131624334;

			// aapt resource value: 0x7f0e018f
			public const int calendarView = 2131624335;

			// aapt resource value: 0x7f0e0190
			public const int call = 2131624336;

			// aapt resource value: 0x7f0e0191
			public const int cancel_button = 2131624337;

			// aapt resource value: 0x7f0e0192
			public const int cancel_form = 2131624338;

			// aapt resource value: 0x7f0e0193
			public const int cancelButton = 2131624339;

			// aapt resource value: 0x7f0e0194
			public const int closeXButton = 2131624340;

			// aapt resource value: 0x7f0e0195
			public const int collapsingToolbar = 2131624341;

			// aapt resource value: 0x7f0e0196
			public const int complete_form = 2131624342;

			// aapt resource value: 0x7f0e0197
			public const int completeButton = 2131624343;

			// aapt resource value: 0x7f0e0198
			public const int container_services = 2131624344;

			// aapt resource value: 0x7f0e0199
			public const int content_container = 2131624345;

			// aapt resource value: 0x7f0e019a
			public const int content_frame = 2131624346;

			// aapt resource value: 0x7f0e019b
			public const int dash_login_list = 2131624347;

			// aapt resource value: 0x7f0e019c
			public const int dash_rebate_atm_dialog_desc = 2131624348;

			// aapt resource value: 0x7f0e019d
			public const int dash_settings_edit_odd_answer = 2131624349;

			// aapt resource value: 0x7f0e019e
			public const int dash_settings_freeform_layout = 2131624350;

			// aapt resource value: 0x7f0e019f
			public const int dashboard_coordinator_layout = 2131624351;

			// aapt resource value: 0x7f0e01a0
			public const int date_range_from_text = 2131624352;

			// aapt resource value: 0x7f0e01a1
			public const int date_range_from_textview = 2131624353;

			// aapt resource value: 0x7f0e01a2
			public const int date_range_to_text = 2131624354;

			// aapt resource value: 0x7f0e01a3
			public const int date_range_to_textview = 2131624355;

			// aapt resource value: 0x7f0e01a4
			public const int delimiters = 2131624356;

			// aapt resource value: 0x7f0e01a5
			public const int detailContainer = 2131624357;

			// aapt resource value: 0x7f0e01a6
			public const int editSearch = 2131624358;

			// aapt resource value: 0x7f0e01a7
			public const int error_message_textview = 2131624359;

			// aapt resource value: 0x7f0e01a8
			public const int field_control = 2131624360;

			// aapt resource value: 0x7f0e01a9
			public const int field_value = 2131624361;

			// aapt resource value: 0x7f0e01aa
			public const int form_next = 2131624362;

			// aapt resource value: 0x7f0e01ab
			public const int form_previous = 2131624363;

			// aapt resource value: 0x7f0e01ac
			public const int formButtonContainer = 2131624364;

			// aapt resource value: 0x7f0e01ad
			public const int formHeader = 2131624365;

			// aapt resource value: 0x7f0e01ae
			public const int fragment_accounts_list = 2131624366;

			// aapt resource value: 0x7f0e01af
			public const int fragment_activatecard_content = 2131624367;

			// aapt resource value: 0x7f0e01b0
			public const int fragment_container = 2131624368;

			// aapt resource value: 0x7f0e01b1
			public const int fragment_content_frame = 2131624369;

			// aapt resource value: 0x7f0e01b2
			public const int fragment_details_container = 2131624370;

			// aapt resource value: 0x7f0e01b3
			public const int frame = 2131624371;

			// aapt resource value: 0x7f0e01b4
			public const int frame_container = 2131624372;

			// aapt resource value: 0x7f0e01b5
			public const int frame_workflow_container = 2131624373;

			// aapt resource value: 0x7f0e01b6
			public const int freeform_answer = 2131624374;

			// aapt resource value: 0x7f0e01b7
			public const int fromAmountEditText = 2131624375;

			// aapt resource value: 0x7f0e01b8
			public const int header_textview = 2131624376;

			// aapt resource value: 0x7f0e01b9
			public const int help_action = 2131624377;

			// aapt resource value: 0x7f0e01ba
			public const int help_btn = 2131624378;

			// aapt resource value: 0x7f0e01bb
			public const int history_inquiry_editText = 2131624379;

			// aapt resource value: 0x7f0e01bc
			public const int imageView_ClearBtn = 2131624380;

			// aapt resource value: 0x7f0e01bd
			public const int img_status = 2131624381;

			// aapt resource value: 0x7f0e01be
			public const int inbox_btn = 2131624382;

			// aapt resource value: 0x7f0e01bf
			public const int item_my_amount_range_from_text = 2131624383;

			// aapt resource value: 0x7f0e01c0
			public const int item_my_amount_range_to_text = 2131624384;

			// aapt resource value: 0x7f0e01c1
			public const int label_address = 2131624385;

			// aapt resource value: 0x7f0e01c2
			public const int label_branch_name = 2131624386;

			// aapt resource value: 0x7f0e01c3
			public const int label_distance_raw = 2131624387;

			// aapt resource value: 0x7f0e01c4
			public const int layoutFreeformAnswer = 2131624388;

			// aapt resource value: 0x7f0e01c5
			public const int list_item_section_header = 2131624389;

			// aapt resource value: 0x7f0e01c6
			public const int listView = 2131624390;

			// aapt resource value: 0x7f0e01c7
			public const int logo = 2131624391;

			// aapt resource value: 0x7f0e01c8
			public const int main_content = 2131624392;

			// aapt resource value: 0x7f0e01c9
			public const int managePayeeWrapperHistory = 2131624393;

			// aapt resource value: 0x7f0e01ca
			public const int managePayeeWrapperInfo = 2131624394;

			// aapt resource value: 0x7f0e01cb
			public const int map = 2131624395;

			// aapt resource value: 0x7f0e01cc
			public const int MapOverlay = 2131624396;

			// aapt resource value: 0x7f0e01cd
			public const int menu_messages = 2131624397;

			// aapt resource value: 0x7f0e01ce
			public const int message_center_content_frame = 2131624398;

			// aapt resource value: 0x7f0e01cf
			public const int message_textview = 2131624399;

			// aapt resource value: 0x7f0e01d0
			public const int messageCenterChildFragment = 2131624400;

			// aapt resource value: 0x7f0e01d1
			public const int messageDetailContainer = 2131624401;

			// aapt resource value: 0x7f0e01d2
			public const int msg_button_relative_layout = 2131624402;

			// aapt resource value: 0x7f0e01d3
			public const int msg_button_text = 2131624403;

			// aapt resource value: 0x7f0e01d4
			public const int nextButton = 2131624404;

			// aapt resource value: 0x7f0e01d5
			public const int NoResults = 2131624405;

			// aapt resource value: 0x7f0e01d6
			public const int noTransactionsLayout = 2131624406;

			// aapt resource value: 0x7f0e01d7
			public const int offers_container = 2131624407;

			// aapt resource value: 0x7f0e01d8
			public const int payee_address = 2131624408;

			// aapt resource value: 0x7f0e01d9
			public const int payee_address_line2 = 2131624409;

			// aapt resource value: 0x7f0e01da
			public const int payee_city = 2131624410;

			// aapt resource value: 0x7f0e01db
			public const int payee_state = 2131624411;

			// aapt resource value: 0x7f0e01dc
			public const int payee_zip_code = 2131624412;

			// aapt resource value: 0x7f0e01dd
			public const int paymentHistoryViewModelHeader_txtHeader = 2131624413;

			// aapt resource value: 0x7f0e01de
			public const int pin_button = 2131624414;

			// aapt resource value: 0x7f0e01df
			public const int pin_dot = 2131624415;

			// aapt resource value: 0x7f0e01e0
			public const int pinEntryView = 2131624416;

			// aapt resource value: 0x7f0e01e1
			public const int previewImageColor = 2131624417;

			// aapt resource value: 0x7f0e01e2
			public const int primaryButton = 2131624418;

			// aapt resource value: 0x7f0e01e3
			public const int Recycler = 2131624419;

			// aapt resource value: 0x7f0e01e4
			public const int recycler_view = 2131624420;

			// aapt resource value: 0x7f0e01e5
			public const int recycler_view_add_funds_to_savings = 2131624421;

			// aapt resource value: 0x7f0e01e6
			public const int recyclerManagePayeeInfo = 2131624422;

			// aapt resource value: 0x7f0e01e7
			public const int recyclerManagePayment = 2131624423;

			// aapt resource value: 0x7f0e01e8
			public const int recyclerPayFrequency = 2131624424;

			// aapt resource value: 0x7f0e01e9
			public const int recyclerPaymentHistory = 2131624425;

			// aapt resource value: 0x7f0e01ea
			public const int recyclerReviewScheduledTransfer = 2131624426;

			// aapt resource value: 0x7f0e01eb
			public const int recyclerView = 2131624427;

			// aapt resource value: 0x7f0e01ec
			public const int ReplaceCardContainerFrameLayout = 2131624428;

			// aapt resource value: 0x7f0e01ed
			public const int resend_code_textview = 2131624429;

			// aapt resource value: 0x7f0e01ee
			public const int rightBubble = 2131624430;

			// aapt resource value: 0x7f0e01ef
			public const int round_token = 2131624431;

			// aapt resource value: 0x7f0e01f0
			public const int routed_content = 2131624432;

			// aapt resource value: 0x7f0e01f1
			public const int rv = 2131624433;

			// aapt resource value: 0x7f0e01f2
			public const int searchBar = 2131624434;

			// aapt resource value: 0x7f0e01f3
			public const int searchField = 2131624435;

			// aapt resource value: 0x7f0e01f4
			public const int SearchProgress = 2131624436;

			// aapt resource value: 0x7f0e01f5
			public const int section_recycler_view = 2131624437;

			// aapt resource value: 0x7f0e01f6
			public const int sectionHeader = 2131624438;

			// aapt resource value: 0x7f0e01f7
			public const int send_code_to_email_textview = 2131624439;

			// aapt resource value: 0x7f0e01f8
			public const int settings_card = 2131624440;

			// aapt resource value: 0x7f0e01f9
			public const int signoffTextView = 2131624441;

			// aapt resource value: 0x7f0e01fa
			public const int simpleRecyclerView = 2131624442;

			// aapt resource value: 0x7f0e01fb
			public const int status_text = 2131624443;

			// aapt resource value: 0x7f0e01fc
			public const int subHeader = 2131624444;

			// aapt resource value: 0x7f0e01fd
			public const int SubheaderTextView = 2131624445;

			// aapt resource value: 0x7f0e01fe
			public const int subHeading = 2131624446;

			// aapt resource value: 0x7f0e01ff
			public const int SwipeArea = 2131624447;

			// aapt resource value: 0x7f0e0200
			public const int swipeContainer = 2131624448;

			// aapt resource value: 0x7f0e0201
			public const int swipeRefreshLayout = 2131624449;

			// aapt resource value: 0x7f0e0202
			public const int tabLayout = 2131624450;

			// aapt resource value: 0x7f0e0203
			public const int tableRecyclerView = 2131624451;

			// aapt resource value: 0x7f0e0204
			public const int text_view = 2131624452;

			// aapt resource value: 0x7f0e0205
			public const int title_staff_group_name = 2131624453;

			// aapt resource value: 0x7f0e0206
			public const int toAmountEditText = 2131624454;

			// aapt resource value: 0x7f0e0207
			public const int toolbar_more = 2131624455;

			// aapt resource value: 0x7f0e0208
			public const int transactionRecyclerView = 2131624456;

			// aapt resource value: 0x7f0e0209
			public const int transactions_list = 2131624457;

			// aapt resource value: 0x7f0e020a
			public const int tvOrDividerLabel = 2131624458;

			// aapt resource value: 0x7f0e020b
			public const int txtAnswer = 2131624459;

			// aapt resource value: 0x7f0e020c
			public const int txtPassword = 2131624460;

			// aapt resource value: 0x7f0e020d
			public const int txtUsername = 2131624461;

			// aapt resource value: 0x7f0e020e
			public const int validating = 2131624462;

			// aapt resource value: 0x7f0e020f
			public const int value_text = 2131624463;

			// aapt resource value: 0x7f0e0210
			public const int ValueText = 2131624464;

			// aapt resource value: 0x7f0e0211
			public const int view_as_pdf_actual = 2131624465;

			// aapt resource value: 0x7f0e0212
			public const int view_pager = 2131624466;

			// aapt resource value: 0x7f0e0213
			public const int WebView = 2131624467;

			// aapt resource value: 0x7f0e0214
			public const int webView = 2131624468;

			// aapt resource value: 0x7f0e0215
			public const int workflow_container = 2131624469;
		}
		
		public partial class Integer
		{
			// aapt resource value: 0x7f0a001a
			public const int available_base_challenge_columns = 2131361818;

			// aapt resource value: 0x7f0a001b
			public const int challenge_question_grid_columns = 2131361819;

			// aapt resource value: 0x7f0a001c
			public const int challenge_question_row_span_count = 2131361820;
		}
		
		public partial class Layout
		{
			// aapt resource value: 0x7f050125
			public const int act_dash_deposit_history = 2131034405;

			// aapt resource value: 0x7f050126
			public const int act_dash_settings_challenge_questions = 2131034406;

			// aapt resource value: 0x7f050127
			public const int act_dash_settings_confirm_old_pin_4 = 2131034407;

			// aapt resource value: 0x7f050128
			public const int act_dash_settings_dialog_account_number = 2131034408;

			// aapt resource value: 0x7f050129
			public const int act_dash_settings_dialog_atm_rebate = 2131034409;

			// aapt resource value: 0x7f05012a
			public const int act_dash_settings_personal_info = 2131034410;

			// aapt resource value: 0x7f05012b
			public const int activate_security_question_form_activity = 2131034411;

			// aapt resource value: 0x7f05012c
			public const int activity_account_detail_container = 2131034412;

			// aapt resource value: 0x7f05012d
			public const int activity_billpay_history_v2 = 2131034413;

			// aapt resource value: 0x7f05012e
			public const int activity_deposit_disclaimer = 2131034414;

			// aapt resource value: 0x7f05012f
			public const int activity_history = 2131034415;

			// aapt resource value: 0x7f050130
			public const int activity_history_detail = 2131034416;

			// aapt resource value: 0x7f050131
			public const int activity_history_inquiry = 2131034417;

			// aapt resource value: 0x7f050132
			public const int activity_lockout_authcode = 2131034418;

			// aapt resource value: 0x7f050133
			public const int activity_workflow = 2131034419;

			// aapt resource value: 0x7f050134
			public const int add_transfer_account_nickname = 2131034420;

			// aapt resource value: 0x7f050135
			public const int AddPayeeDisclaimerScreen = 2131034421;

			// aapt resource value: 0x7f050136
			public const int AuthenticationPinDot = 2131034422;

			// aapt resource value: 0x7f050137
			public const int AuthenticationPinView = 2131034423;

			// aapt resource value: 0x7f050138
			public const int boxed_entry_cell = 2131034424;

			// aapt resource value: 0x7f050139
			public const int BoxOnlySystemMaintenance = 2131034425;

			// aapt resource value: 0x7f05013a
			public const int CardsCellView = 2131034426;

			// aapt resource value: 0x7f05013b
			public const int cell_name_value = 2131034427;

			// aapt resource value: 0x7f05013c
			public const int cell_review_comments = 2131034428;

			// aapt resource value: 0x7f05013d
			public const int cell_review_name_value = 2131034429;

			// aapt resource value: 0x7f05013e
			public const int cell_row_basic = 2131034430;

			// aapt resource value: 0x7f05013f
			public const int cell_row_disclaimer = 2131034431;

			// aapt resource value: 0x7f050140
			public const int cell_row_edit_basic = 2131034432;

			// aapt resource value: 0x7f050141
			public const int cell_row_from_to = 2131034433;

			// aapt resource value: 0x7f050142
			public const int cell_row_withdraw_post = 2131034434;

			// aapt resource value: 0x7f050143
			public const int cell_transfer_from_to_account = 2131034435;

			// aapt resource value: 0x7f050144
			public const int cell_transfer_to_account = 2131034436;

			// aapt resource value: 0x7f050145
			public const int cell_travel_notifications_date = 2131034437;

			// aapt resource value: 0x7f050146
			public const int CheckImageActivity = 2131034438;

			// aapt resource value: 0x7f050147
			public const int create_update_pin_form_activity = 2131034439;

			// aapt resource value: 0x7f050148
			public const int dashboard_accounts_list_item_divider = 2131034440;

			// aapt resource value: 0x7f050149
			public const int dashboard_accounts_list_item_space = 2131034441;

			// aapt resource value: 0x7f05014a
			public const int dashboard_activity = 2131034442;

			// aapt resource value: 0x7f05014b
			public const int date_selection_form = 2131034443;

			// aapt resource value: 0x7f05014c
			public const int DateSelectionFormScreen = 2131034444;

			// aapt resource value: 0x7f05014d
			public const int DepositEnrollDisclaimerActivity = 2131034445;

			// aapt resource value: 0x7f05014e
			public const int dialog_feature_not_available = 2131034446;

			// aapt resource value: 0x7f05014f
			public const int dialog_micr_account_number = 2131034447;

			// aapt resource value: 0x7f050150
			public const int edit_address_form_activity = 2131034448;

			// aapt resource value: 0x7f050151
			public const int EditAddressScreen = 2131034449;

			// aapt resource value: 0x7f050152
			public const int EditPayFromScreen = 2131034450;

			// aapt resource value: 0x7f050153
			public const int field_entry_layout = 2131034451;

			// aapt resource value: 0x7f050154
			public const int FieldEntry = 2131034452;

			// aapt resource value: 0x7f050155
			public const int FilterTransactionsPage = 2131034453;

			// aapt resource value: 0x7f050156
			public const int fragment_account = 2131034454;

			// aapt resource value: 0x7f050157
			public const int fragment_account_details = 2131034455;

			// aapt resource value: 0x7f050158
			public const int fragment_add_funds_card_management = 2131034456;

			// aapt resource value: 0x7f050159
			public const int fragment_add_funds_to_savings = 2131034457;

			// aapt resource value: 0x7f05015a
			public const int fragment_card_management = 2131034458;

			// aapt resource value: 0x7f05015b
			public const int fragment_cards_activity_new = 2131034459;

			// aapt resource value: 0x7f05015c
			public const int fragment_choose_account_card_management = 2131034460;

			// aapt resource value: 0x7f05015d
			public const int fragment_choose_new_card_delivery = 2131034461;

			// aapt resource value: 0x7f05015e
			public const int fragment_choose_new_card_member = 2131034462;

			// aapt resource value: 0x7f05015f
			public const int fragment_date_selection_and_form = 2131034463;

			// aapt resource value: 0x7f050160
			public const int fragment_deposit = 2131034464;

			// aapt resource value: 0x7f050161
			public const int fragment_enter_payee_address_form = 2131034465;

			// aapt resource value: 0x7f050162
			public const int fragment_fingerprint_dialog = 2131034466;

			// aapt resource value: 0x7f050163
			public const int fragment_form = 2131034467;

			// aapt resource value: 0x7f050164
			public const int fragment_ira_year = 2131034468;

			// aapt resource value: 0x7f050165
			public const int fragment_landing = 2131034469;

			// aapt resource value: 0x7f050166
			public const int fragment_new_card_confirmation = 2131034470;

			// aapt resource value: 0x7f050167
			public const int fragment_pay_from_form = 2131034471;

			// aapt resource value: 0x7f050168
			public const int fragment_pay_to_form = 2131034472;

			// aapt resource value: 0x7f050169
			public const int fragment_review_lost_stolen_card = 2131034473;

			// aapt resource value: 0x7f05016a
			public const int fragment_simple_recyclerview = 2131034474;

			// aapt resource value: 0x7f05016b
			public const int fragment_transfer_from_to_accounts = 2131034475;

			// aapt resource value: 0x7f05016c
			public const int fragment_transfer_from_to_member_account = 2131034476;

			// aapt resource value: 0x7f05016d
			public const int FromToRowView = 2131034477;

			// aapt resource value: 0x7f05016e
			public const int GeneralError = 2131034478;

			// aapt resource value: 0x7f05016f
			public const int horizontal_entry_cell = 2131034479;

			// aapt resource value: 0x7f0500d5
			public const int Item_Month = 2131034325;

			// aapt resource value: 0x7f050170
			public const int lay_dash_deposit_history_row = 2131034480;

			// aapt resource value: 0x7f050171
			public const int lay_dash_deposit_history_row_pending = 2131034481;

			// aapt resource value: 0x7f050172
			public const int list_item_name_value_pair_row = 2131034482;

			// aapt resource value: 0x7f050173
			public const int list_item_section = 2131034483;

			// aapt resource value: 0x7f050174
			public const int list_item_transfer_account_info = 2131034484;

			// aapt resource value: 0x7f050175
			public const int ListConstraintLayoutFragment = 2131034485;

			// aapt resource value: 0x7f050176
			public const int ListSearchFragment = 2131034486;

			// aapt resource value: 0x7f050177
			public const int manage_transfer_account = 2131034487;

			// aapt resource value: 0x7f050178
			public const int ManageDepositActivity = 2131034488;

			// aapt resource value: 0x7f050179
			public const int ManageDepositActivity_ListItemCheckImage = 2131034489;

			// aapt resource value: 0x7f05017a
			public const int ManageDepositActivity_ListItemDepositAmountTo = 2131034490;

			// aapt resource value: 0x7f05017b
			public const int ManagePayeeScreen = 2131034491;

			// aapt resource value: 0x7f05017c
			public const int ManagePaymentScreen = 2131034492;

			// aapt resource value: 0x7f05017d
			public const int ManageScheduledTransfersScreen = 2131034493;

			// aapt resource value: 0x7f05017e
			public const int message_center_compose_category_selection = 2131034494;

			// aapt resource value: 0x7f05017f
			public const int MessageCenterDetailFragment = 2131034495;

			// aapt resource value: 0x7f050180
			public const int MessageCenterLandingFragment = 2131034496;

			// aapt resource value: 0x7f050181
			public const int MessageCenterMessageRowLeft = 2131034497;

			// aapt resource value: 0x7f050182
			public const int MessageCenterMessageRowRight = 2131034498;

			// aapt resource value: 0x7f050183
			public const int modal_webview = 2131034499;

			// aapt resource value: 0x7f050184
			public const int more_container_layout = 2131034500;

			// aapt resource value: 0x7f050185
			public const int more_settings_card_management_activate_card_container_layout = 2131034501;

			// aapt resource value: 0x7f050186
			public const int more_settings_card_management_card_not_available_layout = 2131034502;

			// aapt resource value: 0x7f050187
			public const int more_settings_card_management_incorrect_answer_layout = 2131034503;

			// aapt resource value: 0x7f050188
			public const int more_settings_card_management_loststolen_fraud_container_layout = 2131034504;

			// aapt resource value: 0x7f050189
			public const int NameValueRowView = 2131034505;

			// aapt resource value: 0x7f05018a
			public const int NewCardUnavailableFragment = 2131034506;

			// aapt resource value: 0x7f05018b
			public const int NumberOfPaymentsScreen = 2131034507;

			// aapt resource value: 0x7f05018c
			public const int pageAtmLocator = 2131034508;

			// aapt resource value: 0x7f05018d
			public const int pageAtmLocatorDetail = 2131034509;

			// aapt resource value: 0x7f05018e
			public const int pageHelpLanding = 2131034510;

			// aapt resource value: 0x7f05018f
			public const int PayeesActivity = 2131034511;

			// aapt resource value: 0x7f050190
			public const int PayFrequencyScreen = 2131034512;

			// aapt resource value: 0x7f050191
			public const int payment_history_activity_layout = 2131034513;

			// aapt resource value: 0x7f050192
			public const int payment_history_filters_layout = 2131034514;

			// aapt resource value: 0x7f050193
			public const int payment_history_item_detail_layout = 2131034515;

			// aapt resource value: 0x7f050194
			public const int payment_row = 2131034516;

			// aapt resource value: 0x7f050195
			public const int PendingPaymentsScreen = 2131034517;

			// aapt resource value: 0x7f050196
			public const int pin_confirmation_form_activity = 2131034518;

			// aapt resource value: 0x7f050197
			public const int pin_login_form_activity = 2131034519;

			// aapt resource value: 0x7f050198
			public const int PinErrorDialog = 2131034520;

			// aapt resource value: 0x7f050199
			public const int recent_history_cell = 2131034521;

			// aapt resource value: 0x7f05019a
			public const int ReviewScheduledTransferScreen = 2131034522;

			// aapt resource value: 0x7f05019b
			public const int row_card_check_accounts_image = 2131034523;

			// aapt resource value: 0x7f05019c
			public const int row_footer = 2131034524;

			// aapt resource value: 0x7f05019d
			public const int row_name_value = 2131034525;

			// aapt resource value: 0x7f05019e
			public const int row_switch = 2131034526;

			// aapt resource value: 0x7f05019f
			public const int row_view = 2131034527;

			// aapt resource value: 0x7f0501a0
			public const int row_view_actionable_info = 2131034528;

			// aapt resource value: 0x7f0501a1
			public const int row_view_info = 2131034529;

			// aapt resource value: 0x7f0501a2
			public const int row_view_micr_number = 2131034530;

			// aapt resource value: 0x7f0501a3
			public const int row_view_two_column = 2131034531;

			// aapt resource value: 0x7f0501a4
			public const int ScanCheckActivity = 2131034532;

			// aapt resource value: 0x7f0501a5
			public const int screen_balancepreview = 2131034533;

			// aapt resource value: 0x7f0501a6
			public const int screen_challengequestion = 2131034534;

			// aapt resource value: 0x7f0501a7
			public const int screen_createpin = 2131034535;

			// aapt resource value: 0x7f0501a8
			public const int screen_enable_balancepreview = 2131034536;

			// aapt resource value: 0x7f0501a9
			public const int screen_enable_fingerprint = 2131034537;

			// aapt resource value: 0x7f0501aa
			public const int screen_enable_pin = 2131034538;

			// aapt resource value: 0x7f0501ab
			public const int screen_login = 2131034539;

			// aapt resource value: 0x7f0501ac
			public const int screen_message_center = 2131034540;

			// aapt resource value: 0x7f0501ad
			public const int screen_messages_compose = 2131034541;

			// aapt resource value: 0x7f0501ae
			public const int SearchFragment = 2131034542;

			// aapt resource value: 0x7f0501af
			public const int section_item_empty_template = 2131034543;

			// aapt resource value: 0x7f0501b0
			public const int section_item_template = 2131034544;

			// aapt resource value: 0x7f0501b1
			public const int section_my_travel_cards_info = 2131034545;

			// aapt resource value: 0x7f0501b2
			public const int section_sticky_item_template = 2131034546;

			// aapt resource value: 0x7f0501b3
			public const int SessionTimedOut = 2131034547;

			// aapt resource value: 0x7f0501b4
			public const int SettingsFragment = 2131034548;

			// aapt resource value: 0x7f0501b5
			public const int Success = 2131034549;

			// aapt resource value: 0x7f0501b6
			public const int template_account = 2131034550;

			// aapt resource value: 0x7f0501b7
			public const int template_account_loading = 2131034551;

			// aapt resource value: 0x7f0501b8
			public const int template_swipeable = 2131034552;

			// aapt resource value: 0x7f0501b9
			public const int TransactionDetailPage = 2131034553;

			// aapt resource value: 0x7f0501ba
			public const int TransferAccountRowView = 2131034554;

			// aapt resource value: 0x7f0501bb
			public const int TransferAccountsScreen = 2131034555;

			// aapt resource value: 0x7f0501bc
			public const int view_deposit_checkimage = 2131034556;

			// aapt resource value: 0x7f0501bd
			public const int view_map_infowindow = 2131034557;

			// aapt resource value: 0x7f0501be
			public const int WarningFragment = 2131034558;

			// aapt resource value: 0x7f0501bf
			public const int WebView = 2131034559;

			// aapt resource value: 0x7f0501c0
			public const int WithdrawPostRowView = 2131034560;
		}
		
		public partial class Menu
		{
			// aapt resource value: 0x7f110003
			public const int dashboard = 2131820547;

			// aapt resource value: 0x7f110004
			public const int help = 2131820548;
		}
		
		public partial class Mipmap
		{
			// aapt resource value: 0x7f030002
			public const int AldevoBackground = 2130903042;
		}
		
		public partial class String
		{
			// aapt resource value: 0x7f0b0366
			public const int accessibility_message_center = 2131428198;

			// aapt resource value: 0x7f0b0367
			public const int account_closed_text = 2131428199;

			// aapt resource value: 0x7f0b0368
			public const int cd_range_selected = 2131428200;

			// aapt resource value: 0x7f0b0369
			public const int check_scan_hint_back = 2131428201;

			// aapt resource value: 0x7f0b036a
			public const int check_scan_hint_front = 2131428202;

			// aapt resource value: 0x7f0b036b
			public const int fingerprint_authenticated = 2131428203;

			// aapt resource value: 0x7f0b036c
			public const int fingerprint_failed = 2131428204;

			// aapt resource value: 0x7f0b036d
			public const int fingerprint_ready = 2131428205;

			// aapt resource value: 0x7f0b036e
			public const int generic_error_call_failed = 2131428206;

			// aapt resource value: 0x7f0b036f
			public const int generic_error_open_maps_failed = 2131428207;

			// aapt resource value: 0x7f0b0370
			public const int generic_error_title = 2131428208;

			// aapt resource value: 0x7f0b0371
			public const int mvax_about = 2131428209;

			// aapt resource value: 0x7f0b0372
			public const int mvax_accessibility_title_tile = 2131428210;

			// aapt resource value: 0x7f0b0373
			public const int mvax_account_detail_account_name = 2131428211;

			// aapt resource value: 0x7f0b0374
			public const int mvax_account_detail_account_owner = 2131428212;

			// aapt resource value: 0x7f0b0375
			public const int mvax_account_detail_authorized_signers = 2131428213;

			// aapt resource value: 0x7f0b0376
			public const int mvax_account_detail_available_balance = 2131428214;

			// aapt resource value: 0x7f0b0377
			public const int mvax_account_detail_available_reward_points = 2131428215;

			// aapt resource value: 0x7f0b0378
			public const int mvax_account_detail_beneficiary = 2131428216;

			// aapt resource value: 0x7f0b0379
			public const int mvax_account_detail_borrower_name = 2131428217;

			// aapt resource value: 0x7f0b037a
			public const int mvax_account_detail_cash_advance_available = 2131428218;

			// aapt resource value: 0x7f0b037b
			public const int mvax_account_detail_cash_advance_balance = 2131428219;

			// aapt resource value: 0x7f0b037c
			public const int mvax_account_detail_closed_date = 2131428220;

			// aapt resource value: 0x7f0b037d
			public const int mvax_account_detail_co_borrower_name = 2131428221;

			// aapt resource value: 0x7f0b037e
			public const int mvax_account_detail_contact_info = 2131428222;

			// aapt resource value: 0x7f0b037f
			public const int mvax_account_detail_contribution_prior_year = 2131428223;

			// aapt resource value: 0x7f0b0380
			public const int mvax_account_detail_contribution_year_to_date = 2131428224;

			// aapt resource value: 0x7f0b0381
			public const int mvax_account_detail_credit_card_auto_payment_category = 2131428225;

			// aapt resource value: 0x7f0b0382
			public const int mvax_account_detail_credit_interest_ytd = 2131428226;

			// aapt resource value: 0x7f0b0383
			public const int mvax_account_detail_credit_joint_owner = 2131428227;

			// aapt resource value: 0x7f0b0384
			public const int mvax_account_detail_credit_limit = 2131428228;

			// aapt resource value: 0x7f0b0385
			public const int mvax_account_detail_credit_payment_due_date = 2131428229;

			// aapt resource value: 0x7f0b0386
			public const int mvax_account_detail_current_annual_percentage_yield = 2131428230;

			// aapt resource value: 0x7f0b0387
			public const int mvax_account_detail_current_interest_rate = 2131428231;

			// aapt resource value: 0x7f0b0388
			public const int mvax_account_detail_date_auto_transfer = 2131428232;

			// aapt resource value: 0x7f0b0389
			public const int mvax_account_detail_disposition_at_maturity = 2131428233;

			// aapt resource value: 0x7f0b038a
			public const int mvax_account_detail_edit_confirmation_message = 2131428234;

			// aapt resource value: 0x7f0b038b
			public const int mvax_account_detail_edit_message = 2131428235;

			// aapt resource value: 0x7f0b038c
			public const int mvax_account_detail_edit_nickname_label = 2131428236;

			// aapt resource value: 0x7f0b038d
			public const int mvax_account_detail_escrow_balance = 2131428237;

			// aapt resource value: 0x7f0b038e
			public const int mvax_account_detail_expiration_date = 2131428238;

			// aapt resource value: 0x7f0b038f
			public const int mvax_account_detail_first_payment_due_date = 2131428239;

			// aapt resource value: 0x7f0b0390
			public const int mvax_account_detail_funding_date = 2131428240;

			// aapt resource value: 0x7f0b0391
			public const int mvax_account_detail_impound_balance = 2131428241;

			// aapt resource value: 0x7f0b0392
			public const int mvax_account_detail_impound_payment = 2131428242;

			// aapt resource value: 0x7f0b0393
			public const int mvax_account_detail_interest_ly_ytd = 2131428243;

			// aapt resource value: 0x7f0b0394
			public const int mvax_account_detail_interest_received = 2131428244;

			// aapt resource value: 0x7f0b0395
			public const int mvax_account_detail_interest_type = 2131428245;

			// aapt resource value: 0x7f0b0396
			public const int mvax_account_detail_joint_owner = 2131428246;

			// aapt resource value: 0x7f0b0397
			public const int mvax_account_detail_last_credit_payment_date = 2131428247;

			// aapt resource value: 0x7f0b0398
			public const int mvax_account_detail_last_interest_earned = 2131428248;

			// aapt resource value: 0x7f0b0399
			public const int mvax_account_detail_last_statement_balance = 2131428249;

			// aapt resource value: 0x7f0b039a
			public const int mvax_account_detail_last_transaction_date = 2131428250;

			// aapt resource value: 0x7f0b039b
			public const int mvax_account_detail_last_year_interest_earned = 2131428251;

			// aapt resource value: 0x7f0b039c
			public const int mvax_account_detail_late_charges = 2131428252;

			// aapt resource value: 0x7f0b039d
			public const int mvax_account_detail_line_of_credit_opt_in_status = 2131428253;

			// aapt resource value: 0x7f0b039e
			public const int mvax_account_detail_loan_amount = 2131428254;

			// aapt resource value: 0x7f0b039f
			public const int mvax_account_detail_loan_number = 2131428255;

			// aapt resource value: 0x7f0b03a0
			public const int mvax_account_detail_loan_orination_date = 2131428256;

			// aapt resource value: 0x7f0b03a1
			public const int mvax_account_detail_loan_term = 2131428257;

			// aapt resource value: 0x7f0b03a2
			public const int mvax_account_detail_loan_type = 2131428258;

			// aapt resource value: 0x7f0b03a3
			public const int mvax_account_detail_lytd_payment_insurance = 2131428259;

			// aapt resource value: 0x7f0b03a4
			public const int mvax_account_detail_lytd_payment_interest = 2131428260;

			// aapt resource value: 0x7f0b03a5
			public const int mvax_account_detail_lytd_payment_principal = 2131428261;

			// aapt resource value: 0x7f0b03a6
			public const int mvax_account_detail_lytd_payment_taxes = 2131428262;

			// aapt resource value: 0x7f0b03a7
			public const int mvax_account_detail_maturity_date = 2131428263;

			// aapt resource value: 0x7f0b03a8
			public const int mvax_account_detail_maximum_contribution_allowed = 2131428264;

			// aapt resource value: 0x7f0b03a9
			public const int mvax_account_detail_minimum_payment = 2131428265;

			// aapt resource value: 0x7f0b03aa
			public const int mvax_account_detail_mortgage_address = 2131428266;

			// aapt resource value: 0x7f0b03ab
			public const int mvax_account_detail_next_payment_due = 2131428267;

			// aapt resource value: 0x7f0b03ac
			public const int mvax_account_detail_notification_message_r2 = 2131428268;

			// aapt resource value: 0x7f0b03ad
			public const int mvax_account_detail_nsf = 2131428269;

			// aapt resource value: 0x7f0b03ae
			public const int mvax_account_detail_nsf_ytd = 2131428270;

			// aapt resource value: 0x7f0b03af
			public const int mvax_account_detail_odp_days_left = 2131428271;

			// aapt resource value: 0x7f0b03b0
			public const int mvax_account_detail_odp_expiration = 2131428272;

			// aapt resource value: 0x7f0b03b1
			public const int mvax_account_detail_opened_date = 2131428273;

			// aapt resource value: 0x7f0b03b2
			public const int mvax_account_detail_orig_loan_amount = 2131428274;

			// aapt resource value: 0x7f0b03b3
			public const int mvax_account_detail_original_balance = 2131428275;

			// aapt resource value: 0x7f0b03b4
			public const int mvax_account_detail_original_deposit = 2131428276;

			// aapt resource value: 0x7f0b03b5
			public const int mvax_account_detail_original_deposit_date = 2131428277;

			// aapt resource value: 0x7f0b03b6
			public const int mvax_account_detail_overdraft_sources = 2131428278;

			// aapt resource value: 0x7f0b03b7
			public const int mvax_account_detail_payoff_amount = 2131428279;

			// aapt resource value: 0x7f0b03b8
			public const int mvax_account_detail_phone_electronic_max_transfers_allowed = 2131428280;

			// aapt resource value: 0x7f0b03b9
			public const int mvax_account_detail_phone_electronic_transfers_made = 2131428281;

			// aapt resource value: 0x7f0b03ba
			public const int mvax_account_detail_points_marked_for_expiration = 2131428282;

			// aapt resource value: 0x7f0b03bb
			public const int mvax_account_detail_principal_abd_interest = 2131428283;

			// aapt resource value: 0x7f0b03bc
			public const int mvax_account_detail_principal_balance = 2131428284;

			// aapt resource value: 0x7f0b03bd
			public const int mvax_account_detail_principal_recieved = 2131428285;

			// aapt resource value: 0x7f0b03be
			public const int mvax_account_detail_property_address = 2131428286;

			// aapt resource value: 0x7f0b03bf
			public const int mvax_account_detail_remaining_term = 2131428287;

			// aapt resource value: 0x7f0b03c0
			public const int mvax_account_detail_report_lost_stolen = 2131428288;

			// aapt resource value: 0x7f0b03c1
			public const int mvax_account_detail_reward_terms = 2131428289;

			// aapt resource value: 0x7f0b03c2
			public const int mvax_account_detail_reward_terms_expirationdate = 2131428290;

			// aapt resource value: 0x7f0b03c3
			public const int mvax_account_detail_scheduled_payment = 2131428291;

			// aapt resource value: 0x7f0b03c4
			public const int mvax_account_detail_total_late_charges = 2131428292;

			// aapt resource value: 0x7f0b03c5
			public const int mvax_account_detail_total_payment_amount = 2131428293;

			// aapt resource value: 0x7f0b03c6
			public const int mvax_account_detail_year_to_date_interest_earned = 2131428294;

			// aapt resource value: 0x7f0b03c7
			public const int mvax_account_detail_year_to_date_temporary_credit_advances = 2131428295;

			// aapt resource value: 0x7f0b03c8
			public const int mvax_account_detail_ytd_payment_insurance = 2131428296;

			// aapt resource value: 0x7f0b03c9
			public const int mvax_account_detail_ytd_payment_interest = 2131428297;

			// aapt resource value: 0x7f0b03ca
			public const int mvax_account_detail_ytd_payment_principal = 2131428298;

			// aapt resource value: 0x7f0b03cb
			public const int mvax_account_detail_ytd_payment_taxes = 2131428299;

			// aapt resource value: 0x7f0b03cc
			public const int mvax_accounts = 2131428300;

			// aapt resource value: 0x7f0b03cd
			public const int mvax_advocate_notification = 2131428301;

			// aapt resource value: 0x7f0b03ce
			public const int mvax_alert_fingerprint_failure = 2131428302;

			// aapt resource value: 0x7f0b03cf
			public const int mvax_alert_fingerprint_reset_message = 2131428303;

			// aapt resource value: 0x7f0b03d0
			public const int mvax_alert_oops = 2131428304;

			// aapt resource value: 0x7f0b03d1
			public const int mvax_alert_relogin_header = 2131428305;

			// aapt resource value: 0x7f0b03d2
			public const int mvax_alert_relogin_message = 2131428306;

			// aapt resource value: 0x7f0b03d3
			public const int mvax_alert_reset_message = 2131428307;

			// aapt resource value: 0x7f0b03d4
			public const int mvax_alert_reset_title = 2131428308;

			// aapt resource value: 0x7f0b03d5
			public const int mvax_alert_sentaccountinfotoken_message = 2131428309;

			// aapt resource value: 0x7f0b03d6
			public const int mvax_alert_title_alert = 2131428310;

			// aapt resource value: 0x7f0b03d7
			public const int mvax_alert_title_reset_instructions = 2131428311;

			// aapt resource value: 0x7f0b03d8
			public const int mvax_alert_title_retry = 2131428312;

			// aapt resource value: 0x7f0b03d9
			public const int mvax_atm_results_detail_calldirections = 2131428313;

			// aapt resource value: 0x7f0b03da
			public const int mvax_atm_results_detail_header = 2131428314;

			// aapt resource value: 0x7f0b03db
			public const int mvax_atm_results_list_message = 2131428315;

			// aapt resource value: 0x7f0b03dc
			public const int mvax_atm_results_section3_list = 2131428316;

			// aapt resource value: 0x7f0b03dd
			public const int mvax_atm_results_section3_map = 2131428317;

			// aapt resource value: 0x7f0b03de
			public const int mvax_atm_results_title_nolocations = 2131428318;

			// aapt resource value: 0x7f0b03df
			public const int mvax_budget_goals_title_tile = 2131428319;

			// aapt resource value: 0x7f0b03e0
			public const int mvax_call_member_services_message2 = 2131428320;

			// aapt resource value: 0x7f0b03e1
			public const int mvax_call_member_services_message3 = 2131428321;

			// aapt resource value: 0x7f0b03e2
			public const int mvax_cannot_load_header = 2131428322;

			// aapt resource value: 0x7f0b03e3
			public const int mvax_cannot_load_message = 2131428323;

			// aapt resource value: 0x7f0b03e4
			public const int mvax_cannot_load_tryagain = 2131428324;

			// aapt resource value: 0x7f0b03e5
			public const int mvax_card_type_credit = 2131428325;

			// aapt resource value: 0x7f0b03e6
			public const int mvax_card_type_debit = 2131428326;

			// aapt resource value: 0x7f0b03e7
			public const int mvax_character_remaining = 2131428327;

			// aapt resource value: 0x7f0b03e8
			public const int mvax_characters_remaining = 2131428328;

			// aapt resource value: 0x7f0b03e9
			public const int mvax_connectivity_offline_action_cancel = 2131428329;

			// aapt resource value: 0x7f0b03ea
			public const int mvax_connectivity_offline_action_settings = 2131428330;

			// aapt resource value: 0x7f0b03eb
			public const int mvax_connectivity_offline_feature_na = 2131428331;

			// aapt resource value: 0x7f0b03ec
			public const int mvax_connectivity_offline_header = 2131428332;

			// aapt resource value: 0x7f0b03ed
			public const int mvax_connectivity_offline_message = 2131428333;

			// aapt resource value: 0x7f0b03ee
			public const int mvax_credit_card_detail_apy = 2131428334;

			// aapt resource value: 0x7f0b03ef
			public const int mvax_credit_card_detail_credit_rate = 2131428335;

			// aapt resource value: 0x7f0b03f0
			public const int mvax_credit_card_detail_interest = 2131428336;

			// aapt resource value: 0x7f0b03f1
			public const int mvax_credit_card_detail_loading = 2131428337;

			// aapt resource value: 0x7f0b03f2
			public const int mvax_credit_card_detail_payment_value = 2131428338;

			// aapt resource value: 0x7f0b03f3
			public const int mvax_credit_card_detail_purchase_rate = 2131428339;

			// aapt resource value: 0x7f0b03f4
			public const int mvax_credit_card_detail_purchase_rate_2 = 2131428340;

			// aapt resource value: 0x7f0b03f5
			public const int mvax_dashboard_action_budget = 2131428341;

			// aapt resource value: 0x7f0b03f6
			public const int mvax_dashboard_action_secondary = 2131428342;

			// aapt resource value: 0x7f0b03f7
			public const int mvax_dashboard_action_secondary2 = 2131428343;

			// aapt resource value: 0x7f0b03f8
			public const int mvax_dashboard_balancepreview_accept_request_header = 2131428344;

			// aapt resource value: 0x7f0b03f9
			public const int mvax_dashboard_balancepreview_accept_request_message = 2131428345;

			// aapt resource value: 0x7f0b03fa
			public const int mvax_dashboard_balancepreview_enable = 2131428346;

			// aapt resource value: 0x7f0b03fb
			public const int mvax_dashboard_balancepreview_header = 2131428347;

			// aapt resource value: 0x7f0b03fc
			public const int mvax_dashboard_balancepreview_title_action = 2131428348;

			// aapt resource value: 0x7f0b03fd
			public const int mvax_dashboard_balancepreview_title_view_atms = 2131428349;

			// aapt resource value: 0x7f0b03fe
			public const int mvax_dashboard_balancepreview_view_atms = 2131428350;

			// aapt resource value: 0x7f0b03ff
			public const int mvax_dashboard_details_title = 2131428351;

			// aapt resource value: 0x7f0b0400
			public const int mvax_dashboard_title_account_number_pre = 2131428352;

			// aapt resource value: 0x7f0b0401
			public const int mvax_dashboard_title_deposit_total = 2131428353;

			// aapt resource value: 0x7f0b0402
			public const int mvax_dashboard_title_joint = 2131428354;

			// aapt resource value: 0x7f0b0403
			public const int mvax_dashboard_title_membershipnum_pre = 2131428355;

			// aapt resource value: 0x7f0b0404
			public const int mvax_dashboard_title_view_atms = 2131428356;

			// aapt resource value: 0x7f0b0405
			public const int mvax_data_maintenance_header = 2131428357;

			// aapt resource value: 0x7f0b0406
			public const int mvax_data_maintenance_routing_update_settings = 2131428358;

			// aapt resource value: 0x7f0b0407
			public const int mvax_date_range_today = 2131428359;

			// aapt resource value: 0x7f0b0408
			public const int mvax_date_range_yesterday = 2131428360;

			// aapt resource value: 0x7f0b0409
			public const int mvax_deposit = 2131428361;

			// aapt resource value: 0x7f0b040a
			public const int mvax_deposit_account_header2 = 2131428362;

			// aapt resource value: 0x7f0b040b
			public const int mvax_deposit_account_message1 = 2131428363;

			// aapt resource value: 0x7f0b040c
			public const int mvax_deposit_amount_header2 = 2131428364;

			// aapt resource value: 0x7f0b040d
			public const int mvax_deposit_amount_message1 = 2131428365;

			// aapt resource value: 0x7f0b040e
			public const int mvax_deposit_amount_message2 = 2131428366;

			// aapt resource value: 0x7f0b040f
			public const int mvax_deposit_amount_message3 = 2131428367;

			// aapt resource value: 0x7f0b0410
			public const int mvax_deposit_back_header = 2131428368;

			// aapt resource value: 0x7f0b0411
			public const int mvax_deposit_back_message = 2131428369;

			// aapt resource value: 0x7f0b0412
			public const int mvax_deposit_back_overlay = 2131428370;

			// aapt resource value: 0x7f0b0413
			public const int mvax_deposit_back_thumbnail_label = 2131428371;

			// aapt resource value: 0x7f0b0414
			public const int mvax_deposit_camera_action1 = 2131428372;

			// aapt resource value: 0x7f0b0415
			public const int mvax_deposit_camera_action2 = 2131428373;

			// aapt resource value: 0x7f0b0416
			public const int mvax_deposit_camera_header2 = 2131428374;

			// aapt resource value: 0x7f0b0417
			public const int mvax_deposit_camera_message1 = 2131428375;

			// aapt resource value: 0x7f0b0418
			public const int mvax_deposit_cancel_message = 2131428376;

			// aapt resource value: 0x7f0b0419
			public const int mvax_deposit_disclaimer = 2131428377;

			// aapt resource value: 0x7f0b041a
			public const int mvax_deposit_front_header = 2131428378;

			// aapt resource value: 0x7f0b041b
			public const int mvax_deposit_front_message = 2131428379;

			// aapt resource value: 0x7f0b041c
			public const int mvax_deposit_front_overlay = 2131428380;

			// aapt resource value: 0x7f0b041d
			public const int mvax_deposit_front_thumbnail_label = 2131428381;

			// aapt resource value: 0x7f0b041e
			public const int mvax_deposit_intro_go = 2131428382;

			// aapt resource value: 0x7f0b041f
			public const int mvax_deposit_intro_header = 2131428383;

			// aapt resource value: 0x7f0b0420
			public const int mvax_deposit_intro_message = 2131428384;

			// aapt resource value: 0x7f0b0421
			public const int mvax_deposit_review_header = 2131428385;

			// aapt resource value: 0x7f0b0422
			public const int mvax_deposit_review_message1 = 2131428386;

			// aapt resource value: 0x7f0b0423
			public const int mvax_deposit_review_message2 = 2131428387;

			// aapt resource value: 0x7f0b0424
			public const int mvax_deposit_scanning_check = 2131428388;

			// aapt resource value: 0x7f0b0425
			public const int mvax_deposit_submitted_message1 = 2131428389;

			// aapt resource value: 0x7f0b0426
			public const int mvax_deposit_tap_to_capture = 2131428390;

			// aapt resource value: 0x7f0b0427
			public const int mvax_deposit_under_review_header = 2131428391;

			// aapt resource value: 0x7f0b0428
			public const int mvax_deposits = 2131428392;

			// aapt resource value: 0x7f0b0429
			public const int mvax_enroll_wallet_tryagain_button1 = 2131428393;

			// aapt resource value: 0x7f0b042a
			public const int mvax_error_timeout_header = 2131428394;

			// aapt resource value: 0x7f0b042b
			public const int mvax_error_timeout_message = 2131428395;

			// aapt resource value: 0x7f0b042c
			public const int mvax_esign_title = 2131428396;

			// aapt resource value: 0x7f0b042d
			public const int mvax_filter_check_range_title = 2131428397;

			// aapt resource value: 0x7f0b042e
			public const int mvax_filter_update_action = 2131428398;

			// aapt resource value: 0x7f0b042f
			public const int mvax_forgot_password_diffquestion = 2131428399;

			// aapt resource value: 0x7f0b0430
			public const int mvax_forgot_password_username_custom_error = 2131428400;

			// aapt resource value: 0x7f0b0431
			public const int mvax_generic_error_maintenant_message = 2131428401;

			// aapt resource value: 0x7f0b0432
			public const int mvax_generic_error_network = 2131428402;

			// aapt resource value: 0x7f0b0433
			public const int mvax_generic_error_try_again = 2131428403;

			// aapt resource value: 0x7f0b0434
			public const int mvax_generic_error_unable = 2131428404;

			// aapt resource value: 0x7f0b0435
			public const int mvax_help = 2131428405;

			// aapt resource value: 0x7f0b0436
			public const int mvax_help_securemessage_action = 2131428406;

			// aapt resource value: 0x7f0b0437
			public const int mvax_help_title_tile = 2131428407;

			// aapt resource value: 0x7f0b0438
			public const int mvax_inquire_message_action = 2131428408;

			// aapt resource value: 0x7f0b0439
			public const int mvax_inquire_message_header = 2131428409;

			// aapt resource value: 0x7f0b043a
			public const int mvax_inquire_message_message = 2131428410;

			// aapt resource value: 0x7f0b043b
			public const int mvax_locked_out_header = 2131428411;

			// aapt resource value: 0x7f0b043c
			public const int mvax_login_login_button_face = 2131428412;

			// aapt resource value: 0x7f0b043d
			public const int mvax_login_login_button_fingerprint = 2131428413;

			// aapt resource value: 0x7f0b043e
			public const int mvax_login_login_button_pin = 2131428414;

			// aapt resource value: 0x7f0b043f
			public const int mvax_main_title_dashboard = 2131428415;

			// aapt resource value: 0x7f0b0440
			public const int mvax_main_title_sign_off = 2131428416;

			// aapt resource value: 0x7f0b0441
			public const int mvax_message_action = 2131428417;

			// aapt resource value: 0x7f0b0442
			public const int mvax_message_body_header = 2131428418;

			// aapt resource value: 0x7f0b0443
			public const int mvax_message_header = 2131428419;

			// aapt resource value: 0x7f0b0444
			public const int mvax_message_message1 = 2131428420;

			// aapt resource value: 0x7f0b0445
			public const int mvax_message_sending = 2131428421;

			// aapt resource value: 0x7f0b0446
			public const int mvax_message_subject_header = 2131428422;

			// aapt resource value: 0x7f0b0447
			public const int mvax_message_subject_message1 = 2131428423;

			// aapt resource value: 0x7f0b0448
			public const int mvax_message_subject_title = 2131428424;

			// aapt resource value: 0x7f0b0449
			public const int mvax_message_success_confirmation = 2131428425;

			// aapt resource value: 0x7f0b044a
			public const int mvax_message_topic_message1 = 2131428426;

			// aapt resource value: 0x7f0b044b
			public const int mvax_message_topic_title = 2131428427;

			// aapt resource value: 0x7f0b044c
			public const int mvax_messages_header = 2131428428;

			// aapt resource value: 0x7f0b044d
			public const int mvax_messages_maintonly_header = 2131428429;

			// aapt resource value: 0x7f0b044e
			public const int mvax_messages_maintonly_message = 2131428430;

			// aapt resource value: 0x7f0b044f
			public const int mvax_messages_no_message_message = 2131428431;

			// aapt resource value: 0x7f0b0450
			public const int mvax_messages_no_messages_header = 2131428432;

			// aapt resource value: 0x7f0b0451
			public const int mvax_messages_pre_sent_at = 2131428433;

			// aapt resource value: 0x7f0b0452
			public const int mvax_messages_pre_sent_message = 2131428434;

			// aapt resource value: 0x7f0b0453
			public const int mvax_messages_read_messages_header = 2131428435;

			// aapt resource value: 0x7f0b0454
			public const int mvax_messages_schedmaint_decline_prompt = 2131428436;

			// aapt resource value: 0x7f0b0455
			public const int mvax_messages_schedmaint_expired_prompt = 2131428437;

			// aapt resource value: 0x7f0b0456
			public const int mvax_messages_schedmaint_not_accepted = 2131428438;

			// aapt resource value: 0x7f0b0457
			public const int mvax_messages_schedmaint_prompt_action = 2131428439;

			// aapt resource value: 0x7f0b0458
			public const int mvax_messages_unread_messages_header = 2131428440;

			// aapt resource value: 0x7f0b0459
			public const int mvax_more_cardManagement_activate_action = 2131428441;

			// aapt resource value: 0x7f0b045a
			public const int mvax_more_cardManagement_activate_cancel = 2131428442;

			// aapt resource value: 0x7f0b045b
			public const int mvax_more_cardManagement_activate_component_actionnoou_label4 = 2131428443;

			// aapt resource value: 0x7f0b045c
			public const int mvax_more_cardManagement_activate_component_actionnoou_label5 = 2131428444;

			// aapt resource value: 0x7f0b045d
			public const int mvax_more_cardManagement_activate_confirm_header = 2131428445;

			// aapt resource value: 0x7f0b045e
			public const int mvax_more_cardManagement_activate_question_wrongAnswer_header = 2131428446;

			// aapt resource value: 0x7f0b045f
			public const int mvax_more_cardManagement_activate_start_card_digits_field = 2131428447;

			// aapt resource value: 0x7f0b0460
			public const int mvax_more_cardManagement_activate_start_card_digits_label = 2131428448;

			// aapt resource value: 0x7f0b0461
			public const int mvax_more_cardManagement_activate_start_header = 2131428449;

			// aapt resource value: 0x7f0b0462
			public const int mvax_more_cardManagement_activate_start_message = 2131428450;

			// aapt resource value: 0x7f0b0463
			public const int mvax_more_cardManagement_activate_wrong_answer_message2 = 2131428451;

			// aapt resource value: 0x7f0b0464
			public const int mvax_more_cardManagement_activate_wrongAnswer_done_header = 2131428452;

			// aapt resource value: 0x7f0b0465
			public const int mvax_more_cardManagement_atm_rebate_action = 2131428453;

			// aapt resource value: 0x7f0b0466
			public const int mvax_more_cardManagement_atm_rebate_section = 2131428454;

			// aapt resource value: 0x7f0b0467
			public const int mvax_more_cardManagement_card2_defaultfour_button = 2131428455;

			// aapt resource value: 0x7f0b0468
			public const int mvax_more_cardManagement_card_description_text_atm = 2131428456;

			// aapt resource value: 0x7f0b0469
			public const int mvax_more_cardManagement_delivery_confirm_accept_link_creditcard_text = 2131428457;

			// aapt resource value: 0x7f0b046a
			public const int mvax_more_cardManagement_delivery_confirm_accept_link_text = 2131428458;

			// aapt resource value: 0x7f0b046b
			public const int mvax_more_cardManagement_delivery_confirm_country_field = 2131428459;

			// aapt resource value: 0x7f0b046c
			public const int mvax_more_cardManagement_delivery_confirm_header = 2131428460;

			// aapt resource value: 0x7f0b046d
			public const int mvax_more_cardManagement_delivery_confirm_location_field = 2131428461;

			// aapt resource value: 0x7f0b046e
			public const int mvax_more_cardManagement_delivery_confirm_permanently_deactivated_accept_link_text_android = 2131428462;

			// aapt resource value: 0x7f0b046f
			public const int mvax_more_cardManagement_delivery_confirm_permanently_deactivated_accept_link_text_ios = 2131428463;

			// aapt resource value: 0x7f0b0470
			public const int mvax_more_cardManagement_delivery_confirm_permanently_deactivated_label = 2131428464;

			// aapt resource value: 0x7f0b0471
			public const int mvax_more_cardManagement_delivery_confirm_pincompromised = 2131428465;

			// aapt resource value: 0x7f0b0472
			public const int mvax_more_cardManagement_delivery_confirm_pincompromised_no = 2131428466;

			// aapt resource value: 0x7f0b0473
			public const int mvax_more_cardManagement_delivery_confirm_pincompromised_yes = 2131428467;

			// aapt resource value: 0x7f0b0474
			public const int mvax_more_cardManagement_delivery_confirm_reason_field = 2131428468;

			// aapt resource value: 0x7f0b0475
			public const int mvax_more_cardManagement_delivery_confirm_state_field = 2131428469;

			// aapt resource value: 0x7f0b0476
			public const int mvax_more_cardManagement_delivery_days = 2131428470;

			// aapt resource value: 0x7f0b0477
			public const int mvax_more_cardManagement_delivery_express_delivery_summary = 2131428471;

			// aapt resource value: 0x7f0b0478
			public const int mvax_more_cardManagement_delivery_express_delivery_summary_header = 2131428472;

			// aapt resource value: 0x7f0b0479
			public const int mvax_more_cardManagement_delivery_express_shipping_char = 2131428473;

			// aapt resource value: 0x7f0b047a
			public const int mvax_more_cardManagement_delivery_lost = 2131428474;

			// aapt resource value: 0x7f0b047b
			public const int mvax_more_cardManagement_delivery_lost_stolen_percsdeladdress_404 = 2131428475;

			// aapt resource value: 0x7f0b047c
			public const int mvax_more_cardManagement_delivery_lost_stolen_percsdeladdress_completedheader = 2131428476;

			// aapt resource value: 0x7f0b047d
			public const int mvax_more_cardManagement_delivery_lost_stolen_percsdeladdress_message = 2131428477;

			// aapt resource value: 0x7f0b047e
			public const int mvax_more_cardManagement_delivery_lost_stolen_reason_completedheader = 2131428478;

			// aapt resource value: 0x7f0b047f
			public const int mvax_more_cardManagement_delivery_lost_stolen_reason_message2 = 2131428479;

			// aapt resource value: 0x7f0b0480
			public const int mvax_more_cardManagement_delivery_pincompromised_completedheader = 2131428480;

			// aapt resource value: 0x7f0b0481
			public const int mvax_more_cardManagement_delivery_pincompromised_message = 2131428481;

			// aapt resource value: 0x7f0b0482
			public const int mvax_more_cardManagement_delivery_shipping_other_options_label = 2131428482;

			// aapt resource value: 0x7f0b0483
			public const int mvax_more_cardManagement_delivery_shipping_standard_na_label = 2131428483;

			// aapt resource value: 0x7f0b0484
			public const int mvax_more_cardManagement_delivery_standard_delivery_carrier_and_speed_summary = 2131428484;

			// aapt resource value: 0x7f0b0485
			public const int mvax_more_cardManagement_delivery_standard_delivery_summary_header = 2131428485;

			// aapt resource value: 0x7f0b0486
			public const int mvax_more_cardManagement_delivery_start_confirm_header = 2131428486;

			// aapt resource value: 0x7f0b0487
			public const int mvax_more_cardManagement_delivery_start_message = 2131428487;

			// aapt resource value: 0x7f0b0488
			public const int mvax_more_cardManagement_delivery_stolen = 2131428488;

			// aapt resource value: 0x7f0b0489
			public const int mvax_more_cardManagement_delivery_take_non_financial_actions_completedheader = 2131428489;

			// aapt resource value: 0x7f0b048a
			public const int mvax_more_cardManagement_delivery_take_non_financial_actions_question = 2131428490;

			// aapt resource value: 0x7f0b048b
			public const int mvax_more_cardManagement_delivery_takefinancialactions_header = 2131428491;

			// aapt resource value: 0x7f0b048c
			public const int mvax_more_cardManagement_delivery_takefinancialactions_label = 2131428492;

			// aapt resource value: 0x7f0b048d
			public const int mvax_more_cardManagement_new_address_title = 2131428493;

			// aapt resource value: 0x7f0b048e
			public const int mvax_more_cardManagement_new_card_action = 2131428494;

			// aapt resource value: 0x7f0b048f
			public const int mvax_more_cardManagement_new_charge_to_account_completedheader = 2131428495;

			// aapt resource value: 0x7f0b0490
			public const int mvax_more_cardManagement_new_charge_to_account_field = 2131428496;

			// aapt resource value: 0x7f0b0491
			public const int mvax_more_cardManagement_new_charge_to_account_message = 2131428497;

			// aapt resource value: 0x7f0b0492
			public const int mvax_more_cardManagement_new_execute2_message = 2131428498;

			// aapt resource value: 0x7f0b0493
			public const int mvax_more_cardManagement_new_get_ssn_completedheader = 2131428499;

			// aapt resource value: 0x7f0b0494
			public const int mvax_more_cardManagement_new_get_ssn_message = 2131428500;

			// aapt resource value: 0x7f0b0495
			public const int mvax_more_cardManagement_new_go = 2131428501;

			// aapt resource value: 0x7f0b0496
			public const int mvax_more_cardManagement_new_ignorelogo_completedheader = 2131428502;

			// aapt resource value: 0x7f0b0497
			public const int mvax_more_cardManagement_new_ignorelogo_field = 2131428503;

			// aapt resource value: 0x7f0b0498
			public const int mvax_more_cardManagement_new_ignorelogo_message = 2131428504;

			// aapt resource value: 0x7f0b0499
			public const int mvax_more_cardManagement_new_is_lost_or_stolen_completedheader = 2131428505;

			// aapt resource value: 0x7f0b049a
			public const int mvax_more_cardManagement_new_is_lost_or_stolen_question = 2131428506;

			// aapt resource value: 0x7f0b049b
			public const int mvax_more_cardManagement_new_member_is_primary_completedheader = 2131428507;

			// aapt resource value: 0x7f0b049c
			public const int mvax_more_cardManagement_new_member_is_primary_message = 2131428508;

			// aapt resource value: 0x7f0b049d
			public const int mvax_more_cardManagement_new_no_data = 2131428509;

			// aapt resource value: 0x7f0b049e
			public const int mvax_more_cardManagement_new_review_card_field_label = 2131428510;

			// aapt resource value: 0x7f0b049f
			public const int mvax_more_cardManagement_new_review_cardholder_field_label = 2131428511;

			// aapt resource value: 0x7f0b04a0
			public const int mvax_more_cardManagement_new_review_deliveryoptions_label = 2131428512;

			// aapt resource value: 0x7f0b04a1
			public const int mvax_more_cardManagement_new_review_header = 2131428513;

			// aapt resource value: 0x7f0b04a2
			public const int mvax_more_cardManagement_new_review_message = 2131428514;

			// aapt resource value: 0x7f0b04a3
			public const int mvax_more_cardManagement_new_review_message2 = 2131428515;

			// aapt resource value: 0x7f0b04a4
			public const int mvax_more_cardManagement_new_review_namecard_field_label = 2131428516;

			// aapt resource value: 0x7f0b04a5
			public const int mvax_more_cardManagement_new_review_replace_header = 2131428517;

			// aapt resource value: 0x7f0b04a6
			public const int mvax_more_cardManagement_new_review_replace_message = 2131428518;

			// aapt resource value: 0x7f0b04a7
			public const int mvax_more_cardManagement_new_review_replace_message2 = 2131428519;

			// aapt resource value: 0x7f0b04a8
			public const int mvax_more_cardManagement_new_review_replace_submit = 2131428520;

			// aapt resource value: 0x7f0b04a9
			public const int mvax_more_cardManagement_new_review_submit = 2131428521;

			// aapt resource value: 0x7f0b04aa
			public const int mvax_more_cardManagement_new_start_header = 2131428522;

			// aapt resource value: 0x7f0b04ab
			public const int mvax_more_cardManagement_new_tc_fee_schedule_header = 2131428523;

			// aapt resource value: 0x7f0b04ac
			public const int mvax_more_cardManagement_new_tc_header = 2131428524;

			// aapt resource value: 0x7f0b04ad
			public const int mvax_more_cardManagement_new_tc_pdf_header = 2131428525;

			// aapt resource value: 0x7f0b04ae
			public const int mvax_more_cardManagement_new_tc_previous_button = 2131428526;

			// aapt resource value: 0x7f0b04af
			public const int mvax_more_cardManagement_notAvailable_message1 = 2131428527;

			// aapt resource value: 0x7f0b04b0
			public const int mvax_more_cardManagement_notification_cards_cnbr_title = 2131428528;

			// aapt resource value: 0x7f0b04b1
			public const int mvax_more_cardManagement_notification_comments_header = 2131428529;

			// aapt resource value: 0x7f0b04b2
			public const int mvax_more_cardManagement_notification_comments_message1 = 2131428530;

			// aapt resource value: 0x7f0b04b3
			public const int mvax_more_cardManagement_notification_comments_message2 = 2131428531;

			// aapt resource value: 0x7f0b04b4
			public const int mvax_more_cardManagement_notification_comments_title = 2131428532;

			// aapt resource value: 0x7f0b04b5
			public const int mvax_more_cardManagement_notification_comments_update_header = 2131428533;

			// aapt resource value: 0x7f0b04b6
			public const int mvax_more_cardManagement_notification_completedheader = 2131428534;

			// aapt resource value: 0x7f0b04b7
			public const int mvax_more_cardManagement_notification_completedssfheader = 2131428535;

			// aapt resource value: 0x7f0b04b8
			public const int mvax_more_cardManagement_notification_confirm_header = 2131428536;

			// aapt resource value: 0x7f0b04b9
			public const int mvax_more_cardManagement_notification_dates_end_formattocallupfunction_label = 2131428537;

			// aapt resource value: 0x7f0b04ba
			public const int mvax_more_cardManagement_notification_dates_header = 2131428538;

			// aapt resource value: 0x7f0b04bb
			public const int mvax_more_cardManagement_notification_dates_start_formattocallupfunction_label = 2131428539;

			// aapt resource value: 0x7f0b04bc
			public const int mvax_more_cardManagement_notification_destinations_header = 2131428540;

			// aapt resource value: 0x7f0b04bd
			public const int mvax_more_cardManagement_notification_destinations_message2 = 2131428541;

			// aapt resource value: 0x7f0b04be
			public const int mvax_more_cardManagement_notification_destinations_message3 = 2131428542;

			// aapt resource value: 0x7f0b04bf
			public const int mvax_more_cardManagement_notification_review_header = 2131428543;

			// aapt resource value: 0x7f0b04c0
			public const int mvax_more_cardManagement_notification_review_message = 2131428544;

			// aapt resource value: 0x7f0b04c1
			public const int mvax_more_cardManagement_notification_review_submit = 2131428545;

			// aapt resource value: 0x7f0b04c2
			public const int mvax_more_cardManagement_notification_start_header = 2131428546;

			// aapt resource value: 0x7f0b04c3
			public const int mvax_more_cardManagement_notification_start_subtitle = 2131428547;

			// aapt resource value: 0x7f0b04c4
			public const int mvax_more_cardManagement_pin_confirm_label = 2131428548;

			// aapt resource value: 0x7f0b04c5
			public const int mvax_more_cardManagement_pin_confirm_message = 2131428549;

			// aapt resource value: 0x7f0b04c6
			public const int mvax_more_cardManagement_pin_current_label = 2131428550;

			// aapt resource value: 0x7f0b04c7
			public const int mvax_more_cardManagement_pin_current_message = 2131428551;

			// aapt resource value: 0x7f0b04c8
			public const int mvax_more_cardManagement_pin_new_label = 2131428552;

			// aapt resource value: 0x7f0b04c9
			public const int mvax_more_cardManagement_pin_start_header = 2131428553;

			// aapt resource value: 0x7f0b04ca
			public const int mvax_more_cardManagement_pin_start_message = 2131428554;

			// aapt resource value: 0x7f0b04cb
			public const int mvax_more_cardManagement_profile_address_start_address1_field = 2131428555;

			// aapt resource value: 0x7f0b04cc
			public const int mvax_more_cardManagement_profile_address_start_address2_field = 2131428556;

			// aapt resource value: 0x7f0b04cd
			public const int mvax_more_cardManagement_profile_address_start_city_field = 2131428557;

			// aapt resource value: 0x7f0b04ce
			public const int mvax_more_cardManagement_profile_address_start_header = 2131428558;

			// aapt resource value: 0x7f0b04cf
			public const int mvax_more_cardManagement_profile_address_start_message = 2131428559;

			// aapt resource value: 0x7f0b04d0
			public const int mvax_more_cardManagement_profile_address_start_message2 = 2131428560;

			// aapt resource value: 0x7f0b04d1
			public const int mvax_more_cardManagement_profile_address_start_state_label = 2131428561;

			// aapt resource value: 0x7f0b04d2
			public const int mvax_more_cardManagement_profile_address_start_submit = 2131428562;

			// aapt resource value: 0x7f0b04d3
			public const int mvax_more_cardManagement_profile_address_start_zip_field = 2131428563;

			// aapt resource value: 0x7f0b04d4
			public const int mvax_more_cardManagement_profile_email_start_email_field = 2131428564;

			// aapt resource value: 0x7f0b04d5
			public const int mvax_more_cardManagement_profile_email_start_header = 2131428565;

			// aapt resource value: 0x7f0b04d6
			public const int mvax_more_cardManagement_profile_email_start_message = 2131428566;

			// aapt resource value: 0x7f0b04d7
			public const int mvax_more_cardManagement_profile_email_start_message2 = 2131428567;

			// aapt resource value: 0x7f0b04d8
			public const int mvax_more_cardManagement_profile_email_start_submit = 2131428568;

			// aapt resource value: 0x7f0b04d9
			public const int mvax_more_cardManagement_profile_membershipnumber_label = 2131428569;

			// aapt resource value: 0x7f0b04da
			public const int mvax_more_cardManagement_profile_phone_start_header = 2131428570;

			// aapt resource value: 0x7f0b04db
			public const int mvax_more_cardManagement_profile_phone_start_message = 2131428571;

			// aapt resource value: 0x7f0b04dc
			public const int mvax_more_cardManagement_profile_phone_start_submit = 2131428572;

			// aapt resource value: 0x7f0b04dd
			public const int mvax_more_cardManagement_profile_start_addresses_header = 2131428573;

			// aapt resource value: 0x7f0b04de
			public const int mvax_more_cardManagement_profile_start_alternate_address_header = 2131428574;

			// aapt resource value: 0x7f0b04df
			public const int mvax_more_cardManagement_profile_start_alternate_email_header = 2131428575;

			// aapt resource value: 0x7f0b04e0
			public const int mvax_more_cardManagement_profile_start_alternate_phone_header = 2131428576;

			// aapt resource value: 0x7f0b04e1
			public const int mvax_more_cardManagement_profile_start_email_header = 2131428577;

			// aapt resource value: 0x7f0b04e2
			public const int mvax_more_cardManagement_profile_start_header = 2131428578;

			// aapt resource value: 0x7f0b04e3
			public const int mvax_more_cardManagement_profile_start_home_phone_header = 2131428579;

			// aapt resource value: 0x7f0b04e4
			public const int mvax_more_cardManagement_profile_start_phone_header = 2131428580;

			// aapt resource value: 0x7f0b04e5
			public const int mvax_more_cardManagement_profile_start_primary_address_header = 2131428581;

			// aapt resource value: 0x7f0b04e6
			public const int mvax_more_cardManagement_profile_start_primary_email_header = 2131428582;

			// aapt resource value: 0x7f0b04e7
			public const int mvax_more_cardManagement_profile_start_primary_phone_header = 2131428583;

			// aapt resource value: 0x7f0b04e8
			public const int mvax_more_cardManagement_profile_start_work_phone_header = 2131428584;

			// aapt resource value: 0x7f0b04e9
			public const int mvax_more_cardManagement_profile_title_tile = 2131428585;

			// aapt resource value: 0x7f0b04ea
			public const int mvax_more_cardManagement_replace_action = 2131428586;

			// aapt resource value: 0x7f0b04eb
			public const int mvax_more_cardManagement_replace_fee_deducted_from_available_label = 2131428587;

			// aapt resource value: 0x7f0b04ec
			public const int mvax_more_cardManagement_replace_fee_deducted_from_options_label = 2131428588;

			// aapt resource value: 0x7f0b04ed
			public const int mvax_more_cardManagement_replace_header = 2131428589;

			// aapt resource value: 0x7f0b04ee
			public const int mvax_more_cardManagement_replace_header_backbutton = 2131428590;

			// aapt resource value: 0x7f0b04ef
			public const int mvax_more_cardManagement_replace_recordnotfound_actiondeselect = 2131428591;

			// aapt resource value: 0x7f0b04f0
			public const int mvax_more_cardManagement_replace_recordnotfound_header = 2131428592;

			// aapt resource value: 0x7f0b04f1
			public const int mvax_more_cardManagement_replace_recordnotfound_message = 2131428593;

			// aapt resource value: 0x7f0b04f2
			public const int mvax_more_cardManagement_replace_recordnotfound_message2 = 2131428594;

			// aapt resource value: 0x7f0b04f3
			public const int mvax_more_cardManagement_replace_start_message = 2131428595;

			// aapt resource value: 0x7f0b04f4
			public const int mvax_more_cardManagement_report_action = 2131428596;

			// aapt resource value: 0x7f0b04f5
			public const int mvax_more_cardManagement_report_confirm_address = 2131428597;

			// aapt resource value: 0x7f0b04f6
			public const int mvax_more_cardManagement_report_confirm_change_address = 2131428598;

			// aapt resource value: 0x7f0b04f7
			public const int mvax_more_cardManagement_report_confirm_lostReport_warning = 2131428599;

			// aapt resource value: 0x7f0b04f8
			public const int mvax_more_cardManagement_report_confirm_message1 = 2131428600;

			// aapt resource value: 0x7f0b04f9
			public const int mvax_more_cardManagement_report_confirm_message2 = 2131428601;

			// aapt resource value: 0x7f0b04fa
			public const int mvax_more_cardManagement_report_fraud = 2131428602;

			// aapt resource value: 0x7f0b04fb
			public const int mvax_more_cardManagement_report_fraud_callnow = 2131428603;

			// aapt resource value: 0x7f0b04fc
			public const int mvax_more_cardManagement_report_fraud_message = 2131428604;

			// aapt resource value: 0x7f0b04fd
			public const int mvax_more_cardManagement_report_fraud_message2 = 2131428605;

			// aapt resource value: 0x7f0b04fe
			public const int mvax_more_cardManagement_report_fraud_message3 = 2131428606;

			// aapt resource value: 0x7f0b04ff
			public const int mvax_more_cardManagement_report_fraud_pending = 2131428607;

			// aapt resource value: 0x7f0b0500
			public const int mvax_more_cardManagement_report_header = 2131428608;

			// aapt resource value: 0x7f0b0501
			public const int mvax_more_cardManagement_report_lost_stolen = 2131428609;

			// aapt resource value: 0x7f0b0502
			public const int mvax_more_cardManagement_report_lost_stolen_country_completedheader = 2131428610;

			// aapt resource value: 0x7f0b0503
			public const int mvax_more_cardManagement_report_lost_stolen_country_message2 = 2131428611;

			// aapt resource value: 0x7f0b0504
			public const int mvax_more_cardManagement_report_lost_stolen_state_completedheader = 2131428612;

			// aapt resource value: 0x7f0b0505
			public const int mvax_more_cardManagement_report_lost_stolen_state_message2 = 2131428613;

			// aapt resource value: 0x7f0b0506
			public const int mvax_more_cardManagement_report_norecentfraud = 2131428614;

			// aapt resource value: 0x7f0b0507
			public const int mvax_more_cardManagement_report_noreplace = 2131428615;

			// aapt resource value: 0x7f0b0508
			public const int mvax_more_cardManagement_report_noreplacecard = 2131428616;

			// aapt resource value: 0x7f0b0509
			public const int mvax_more_cardManagement_report_noreplaceheader = 2131428617;

			// aapt resource value: 0x7f0b050a
			public const int mvax_more_cardManagement_report_review_header = 2131428618;

			// aapt resource value: 0x7f0b050b
			public const int mvax_more_cardManagement_report_review_message = 2131428619;

			// aapt resource value: 0x7f0b050c
			public const int mvax_more_cardManagement_report_review_report_card = 2131428620;

			// aapt resource value: 0x7f0b050d
			public const int mvax_more_cardManagement_report_title_tile = 2131428621;

			// aapt resource value: 0x7f0b050e
			public const int mvax_more_cardManagement_title_tile = 2131428622;

			// aapt resource value: 0x7f0b050f
			public const int mvax_more_cardManagement_travel_notification_action = 2131428623;

			// aapt resource value: 0x7f0b0510
			public const int mvax_more_title_tile = 2131428624;

			// aapt resource value: 0x7f0b0511
			public const int mvax_multifactorauth_1_message = 2131428625;

			// aapt resource value: 0x7f0b0512
			public const int mvax_multifactorauth_2_message = 2131428626;

			// aapt resource value: 0x7f0b0513
			public const int mvax_multifactorauth_2fa_message = 2131428627;

			// aapt resource value: 0x7f0b0514
			public const int mvax_multifactorauth_cant_message2 = 2131428628;

			// aapt resource value: 0x7f0b0515
			public const int mvax_multifactorauth_header = 2131428629;

			// aapt resource value: 0x7f0b0516
			public const int mvax_multifactorauth_message = 2131428630;

			// aapt resource value: 0x7f0b0517
			public const int mvax_multifactorauth_sms = 2131428631;

			// aapt resource value: 0x7f0b0518
			public const int mvax_notification_message_undo = 2131428632;

			// aapt resource value: 0x7f0b0519
			public const int mvax_notification_status_received = 2131428633;

			// aapt resource value: 0x7f0b051a
			public const int mvax_notification_title_message_deleted = 2131428634;

			// aapt resource value: 0x7f0b051b
			public const int mvax_notification_title_new_message = 2131428635;

			// aapt resource value: 0x7f0b051c
			public const int mvax_notifications_action = 2131428636;

			// aapt resource value: 0x7f0b051d
			public const int mvax_overdraw_title = 2131428637;

			// aapt resource value: 0x7f0b051e
			public const int mvax_password_incorrect = 2131428638;

			// aapt resource value: 0x7f0b051f
			public const int mvax_payments_address_edit_header = 2131428639;

			// aapt resource value: 0x7f0b0520
			public const int mvax_payments_address_edit_message1 = 2131428640;

			// aapt resource value: 0x7f0b0521
			public const int mvax_payments_address_edit_message2 = 2131428641;

			// aapt resource value: 0x7f0b0522
			public const int mvax_payments_address_edit_name_header = 2131428642;

			// aapt resource value: 0x7f0b0523
			public const int mvax_payments_address_edit_name_message1 = 2131428643;

			// aapt resource value: 0x7f0b0524
			public const int mvax_payments_address_edit_number_header = 2131428644;

			// aapt resource value: 0x7f0b0525
			public const int mvax_payments_address_edit_number_message1 = 2131428645;

			// aapt resource value: 0x7f0b0526
			public const int mvax_payments_delete_confirmation_message = 2131428646;

			// aapt resource value: 0x7f0b0527
			public const int mvax_payments_detail_deliverdate_header = 2131428647;

			// aapt resource value: 0x7f0b0528
			public const int mvax_payments_detail_manage = 2131428648;

			// aapt resource value: 0x7f0b0529
			public const int mvax_payments_detail_manage_paymentinfo_header = 2131428649;

			// aapt resource value: 0x7f0b052a
			public const int mvax_payments_detail_manage_paymentinfo_message = 2131428650;

			// aapt resource value: 0x7f0b052b
			public const int mvax_payments_detail_manage_paymentinfo_sendate_header = 2131428651;

			// aapt resource value: 0x7f0b052c
			public const int mvax_payments_detail_manage_paymentinfo_singular = 2131428652;

			// aapt resource value: 0x7f0b052d
			public const int mvax_payments_detail_manage_paymentinfo_success = 2131428653;

			// aapt resource value: 0x7f0b052e
			public const int mvax_payments_detail_manage_paymentinfo_update = 2131428654;

			// aapt resource value: 0x7f0b052f
			public const int mvax_payments_detail_schedule_paymentdate_header = 2131428655;

			// aapt resource value: 0x7f0b0530
			public const int mvax_payments_detail_schedule_paymentdate_message2 = 2131428656;

			// aapt resource value: 0x7f0b0531
			public const int mvax_payments_detail_schedule_title = 2131428657;

			// aapt resource value: 0x7f0b0532
			public const int mvax_payments_detail_update = 2131428658;

			// aapt resource value: 0x7f0b0533
			public const int mvax_payments_enroll_error_message = 2131428659;

			// aapt resource value: 0x7f0b0534
			public const int mvax_payments_enroll_go = 2131428660;

			// aapt resource value: 0x7f0b0535
			public const int mvax_payments_enroll_message = 2131428661;

			// aapt resource value: 0x7f0b0536
			public const int mvax_payments_enroll_noscope_message = 2131428662;

			// aapt resource value: 0x7f0b0537
			public const int mvax_payments_history_recently_paid = 2131428663;

			// aapt resource value: 0x7f0b0538
			public const int mvax_payments_list_action_manage = 2131428664;

			// aapt resource value: 0x7f0b0539
			public const int mvax_payments_list_action_manage_payments = 2131428665;

			// aapt resource value: 0x7f0b053a
			public const int mvax_payments_list_action_recently_paid = 2131428666;

			// aapt resource value: 0x7f0b053b
			public const int mvax_payments_list_action_start = 2131428667;

			// aapt resource value: 0x7f0b053c
			public const int mvax_payments_list_loading = 2131428668;

			// aapt resource value: 0x7f0b053d
			public const int mvax_payments_list_no_data = 2131428669;

			// aapt resource value: 0x7f0b053e
			public const int mvax_payments_list_no_payees = 2131428670;

			// aapt resource value: 0x7f0b053f
			public const int mvax_payments_list_none_found = 2131428671;

			// aapt resource value: 0x7f0b0540
			public const int mvax_payments_list_none_found_payee = 2131428672;

			// aapt resource value: 0x7f0b0541
			public const int mvax_payments_list_text_available = 2131428673;

			// aapt resource value: 0x7f0b0542
			public const int mvax_payments_list_text_current_balance = 2131428674;

			// aapt resource value: 0x7f0b0543
			public const int mvax_payments_list_text_due_date = 2131428675;

			// aapt resource value: 0x7f0b0544
			public const int mvax_payments_list_text_last_payment = 2131428676;

			// aapt resource value: 0x7f0b0545
			public const int mvax_payments_list_text_last_payment_label = 2131428677;

			// aapt resource value: 0x7f0b0546
			public const int mvax_payments_list_text_last_payment_value = 2131428678;

			// aapt resource value: 0x7f0b0547
			public const int mvax_payments_list_text_minimum_payment = 2131428679;

			// aapt resource value: 0x7f0b0548
			public const int mvax_payments_list_text_minimum_payment_label = 2131428680;

			// aapt resource value: 0x7f0b0549
			public const int mvax_payments_manage_address_header = 2131428681;

			// aapt resource value: 0x7f0b054a
			public const int mvax_payments_manage_name_header = 2131428682;

			// aapt resource value: 0x7f0b054b
			public const int mvax_payments_manage_name_message1 = 2131428683;

			// aapt resource value: 0x7f0b054c
			public const int mvax_payments_manage_phone_header = 2131428684;

			// aapt resource value: 0x7f0b054d
			public const int mvax_payments_manage_start_header = 2131428685;

			// aapt resource value: 0x7f0b054e
			public const int mvax_payments_name_edit_header = 2131428686;

			// aapt resource value: 0x7f0b054f
			public const int mvax_payments_name_edit_message1 = 2131428687;

			// aapt resource value: 0x7f0b0550
			public const int mvax_payments_name_start_message = 2131428688;

			// aapt resource value: 0x7f0b0551
			public const int mvax_payments_name_start_name_field = 2131428689;

			// aapt resource value: 0x7f0b0552
			public const int mvax_payments_nickname_start_message = 2131428690;

			// aapt resource value: 0x7f0b0553
			public const int mvax_payments_nickname_start_name_field = 2131428691;

			// aapt resource value: 0x7f0b0554
			public const int mvax_payments_number_start_inline_message = 2131428692;

			// aapt resource value: 0x7f0b0555
			public const int mvax_payments_number_start_message = 2131428693;

			// aapt resource value: 0x7f0b0556
			public const int mvax_payments_payee_manage_header1 = 2131428694;

			// aapt resource value: 0x7f0b0557
			public const int mvax_payments_payee_manage_header2 = 2131428695;

			// aapt resource value: 0x7f0b0558
			public const int mvax_payments_payee_manage_lastpayment_message = 2131428696;

			// aapt resource value: 0x7f0b0559
			public const int mvax_payments_payee_manage_lastpayment_none = 2131428697;

			// aapt resource value: 0x7f0b055a
			public const int mvax_payments_payee_modify_delete_confirmation_message = 2131428698;

			// aapt resource value: 0x7f0b055b
			public const int mvax_payments_payment_search_paymentamount_field = 2131428699;

			// aapt resource value: 0x7f0b055c
			public const int mvax_payments_payment_search_paymentid_field = 2131428700;

			// aapt resource value: 0x7f0b055d
			public const int mvax_payments_payment_search_title = 2131428701;

			// aapt resource value: 0x7f0b055e
			public const int mvax_payments_phone_edit_header = 2131428702;

			// aapt resource value: 0x7f0b055f
			public const int mvax_payments_phone_edit_inline_message2 = 2131428703;

			// aapt resource value: 0x7f0b0560
			public const int mvax_payments_phone_edit_message2 = 2131428704;

			// aapt resource value: 0x7f0b0561
			public const int mvax_payments_review_header = 2131428705;

			// aapt resource value: 0x7f0b0562
			public const int mvax_payments_review_message = 2131428706;

			// aapt resource value: 0x7f0b0563
			public const int mvax_payments_schedule_add_memo_message2 = 2131428707;

			// aapt resource value: 0x7f0b0564
			public const int mvax_payments_schedule_add_memo_update_action = 2131428708;

			// aapt resource value: 0x7f0b0565
			public const int mvax_payments_schedule_amount_header = 2131428709;

			// aapt resource value: 0x7f0b0566
			public const int mvax_payments_schedule_amount_message = 2131428710;

			// aapt resource value: 0x7f0b0567
			public const int mvax_payments_schedule_amount_payments_header = 2131428711;

			// aapt resource value: 0x7f0b0568
			public const int mvax_payments_schedule_amount_payments_message = 2131428712;

			// aapt resource value: 0x7f0b0569
			public const int mvax_payments_schedule_amount_payments_specific_button = 2131428713;

			// aapt resource value: 0x7f0b056a
			public const int mvax_payments_schedule_amount_payments_unlimited_button = 2131428714;

			// aapt resource value: 0x7f0b056b
			public const int mvax_payments_schedule_last_payment = 2131428715;

			// aapt resource value: 0x7f0b056c
			public const int mvax_payments_schedule_payfrom_header = 2131428716;

			// aapt resource value: 0x7f0b056d
			public const int mvax_payments_schedule_payfrom_message2 = 2131428717;

			// aapt resource value: 0x7f0b056e
			public const int mvax_payments_schedule_payment_frequency_header = 2131428718;

			// aapt resource value: 0x7f0b056f
			public const int mvax_payments_schedule_payment_payto = 2131428719;

			// aapt resource value: 0x7f0b0570
			public const int mvax_payments_schedule_review2_amount = 2131428720;

			// aapt resource value: 0x7f0b0571
			public const int mvax_payments_schedule_review2_edd = 2131428721;

			// aapt resource value: 0x7f0b0572
			public const int mvax_payments_schedule_review2_frequency = 2131428722;

			// aapt resource value: 0x7f0b0573
			public const int mvax_payments_schedule_review2_header = 2131428723;

			// aapt resource value: 0x7f0b0574
			public const int mvax_payments_schedule_review2_label = 2131428724;

			// aapt resource value: 0x7f0b0575
			public const int mvax_payments_schedule_review_header = 2131428725;

			// aapt resource value: 0x7f0b0576
			public const int mvax_payments_schedule_review_message1 = 2131428726;

			// aapt resource value: 0x7f0b0577
			public const int mvax_payments_schedule_review_message2 = 2131428727;

			// aapt resource value: 0x7f0b0578
			public const int mvax_payments_schedule_submitted_confirmation = 2131428728;

			// aapt resource value: 0x7f0b0579
			public const int mvax_payments_start_message1 = 2131428729;

			// aapt resource value: 0x7f0b057a
			public const int mvax_payments_start_title = 2131428730;

			// aapt resource value: 0x7f0b057b
			public const int mvax_payments_submitted_error_header = 2131428731;

			// aapt resource value: 0x7f0b057c
			public const int mvax_payments_submitted_message = 2131428732;

			// aapt resource value: 0x7f0b057d
			public const int mvax_payments_title_tile = 2131428733;

			// aapt resource value: 0x7f0b057e
			public const int mvax_pdf_loading_cancel = 2131428734;

			// aapt resource value: 0x7f0b057f
			public const int mvax_reaccept_message = 2131428735;

			// aapt resource value: 0x7f0b0580
			public const int mvax_referrals_referral_title_tile = 2131428736;

			// aapt resource value: 0x7f0b0581
			public const int mvax_result_amount_range = 2131428737;

			// aapt resource value: 0x7f0b0582
			public const int mvax_result_clear_all_filters = 2131428738;

			// aapt resource value: 0x7f0b0583
			public const int mvax_result_filter_by_the_last = 2131428739;

			// aapt resource value: 0x7f0b0584
			public const int mvax_result_update_filter = 2131428740;

			// aapt resource value: 0x7f0b0585
			public const int mvax_review_ratemessage_header = 2131428741;

			// aapt resource value: 0x7f0b0586
			public const int mvax_review_ratemessage_message1 = 2131428742;

			// aapt resource value: 0x7f0b0587
			public const int mvax_review_thanks_feedback_action = 2131428743;

			// aapt resource value: 0x7f0b0588
			public const int mvax_review_thanks_header = 2131428744;

			// aapt resource value: 0x7f0b0589
			public const int mvax_review_thanks_like_action = 2131428745;

			// aapt resource value: 0x7f0b058a
			public const int mvax_review_thanks_message1 = 2131428746;

			// aapt resource value: 0x7f0b058b
			public const int mvax_review_thanks_message2 = 2131428747;

			// aapt resource value: 0x7f0b058c
			public const int mvax_schedmaint_maintonly_dismiss = 2131428748;

			// aapt resource value: 0x7f0b058d
			public const int mvax_secure_join_header = 2131428749;

			// aapt resource value: 0x7f0b058e
			public const int mvax_security_logout = 2131428750;

			// aapt resource value: 0x7f0b058f
			public const int mvax_security_logout_header = 2131428751;

			// aapt resource value: 0x7f0b0590
			public const int mvax_security_logout_message = 2131428752;

			// aapt resource value: 0x7f0b0591
			public const int mvax_security_server_error_header = 2131428753;

			// aapt resource value: 0x7f0b0592
			public const int mvax_security_server_error_message = 2131428754;

			// aapt resource value: 0x7f0b0593
			public const int mvax_security_signoff_header = 2131428755;

			// aapt resource value: 0x7f0b0594
			public const int mvax_security_signoff_message = 2131428756;

			// aapt resource value: 0x7f0b0595
			public const int mvax_settings_balance_preview = 2131428757;

			// aapt resource value: 0x7f0b0596
			public const int mvax_settings_balance_preview3_title = 2131428758;

			// aapt resource value: 0x7f0b0597
			public const int mvax_settings_balance_preview_deposit = 2131428759;

			// aapt resource value: 0x7f0b0598
			public const int mvax_settings_balance_preview_message4 = 2131428760;

			// aapt resource value: 0x7f0b0599
			public const int mvax_settings_changepassword_username = 2131428761;

			// aapt resource value: 0x7f0b059a
			public const int mvax_settings_fingerprint_accept_request_failure = 2131428762;

			// aapt resource value: 0x7f0b059b
			public const int mvax_settings_fingerprint_accept_request_header = 2131428763;

			// aapt resource value: 0x7f0b059c
			public const int mvax_settings_fingerprint_accept_request_message = 2131428764;

			// aapt resource value: 0x7f0b059d
			public const int mvax_settings_fingerprint_accept_request_positive = 2131428765;

			// aapt resource value: 0x7f0b059e
			public const int mvax_settings_login_pin = 2131428766;

			// aapt resource value: 0x7f0b059f
			public const int mvax_settings_login_pin_accept_request_header = 2131428767;

			// aapt resource value: 0x7f0b05a0
			public const int mvax_settings_login_pin_accept_request_message2 = 2131428768;

			// aapt resource value: 0x7f0b05a1
			public const int mvax_settings_login_pin_accept_request_message3 = 2131428769;

			// aapt resource value: 0x7f0b05a2
			public const int mvax_settings_login_pin_accept_request_positive = 2131428770;

			// aapt resource value: 0x7f0b05a3
			public const int mvax_settings_login_pin_accept_request_startheader = 2131428771;

			// aapt resource value: 0x7f0b05a4
			public const int mvax_settings_login_pin_bad_confirmation_message = 2131428772;

			// aapt resource value: 0x7f0b05a5
			public const int mvax_settings_login_pin_new_confirmation_label = 2131428773;

			// aapt resource value: 0x7f0b05a6
			public const int mvax_settings_login_pin_new_confirmation_message4 = 2131428774;

			// aapt resource value: 0x7f0b05a7
			public const int mvax_settings_login_pin_update = 2131428775;

			// aapt resource value: 0x7f0b05a8
			public const int mvax_settings_payees = 2131428776;

			// aapt resource value: 0x7f0b05a9
			public const int mvax_settings_title_tile = 2131428777;

			// aapt resource value: 0x7f0b05aa
			public const int mvax_title_camera_message1 = 2131428778;

			// aapt resource value: 0x7f0b05ab
			public const int mvax_topoff_nyi_disclaimerlink = 2131428779;

			// aapt resource value: 0x7f0b05ac
			public const int mvax_topoff_nyi_header = 2131428780;

			// aapt resource value: 0x7f0b05ad
			public const int mvax_topoff_nyi_message = 2131428781;

			// aapt resource value: 0x7f0b05ae
			public const int mvax_transaction_detail_date = 2131428782;

			// aapt resource value: 0x7f0b05af
			public const int mvax_transaction_detail_header = 2131428783;

			// aapt resource value: 0x7f0b05b0
			public const int mvax_transaction_detail_post_date = 2131428784;

			// aapt resource value: 0x7f0b05b1
			public const int mvax_transaction_search_title = 2131428785;

			// aapt resource value: 0x7f0b05b2
			public const int mvax_transaction_title = 2131428786;

			// aapt resource value: 0x7f0b05b3
			public const int mvax_transfer_action_tile = 2131428787;

			// aapt resource value: 0x7f0b05b4
			public const int mvax_transfer_add_account_message_tile = 2131428788;

			// aapt resource value: 0x7f0b05b5
			public const int mvax_transfer_add_account_title_tile = 2131428789;

			// aapt resource value: 0x7f0b05b6
			public const int mvax_transfer_amount_balance_error = 2131428790;

			// aapt resource value: 0x7f0b05b7
			public const int mvax_transfer_amount_error_message2 = 2131428791;

			// aapt resource value: 0x7f0b05b8
			public const int mvax_transfer_amount_header = 2131428792;

			// aapt resource value: 0x7f0b05b9
			public const int mvax_transfer_amount_ira_year_last_year = 2131428793;

			// aapt resource value: 0x7f0b05ba
			public const int mvax_transfer_amount_ira_year_message1 = 2131428794;

			// aapt resource value: 0x7f0b05bb
			public const int mvax_transfer_amount_ira_year_previous_year = 2131428795;

			// aapt resource value: 0x7f0b05bc
			public const int mvax_transfer_amount_ira_year_sectionheader = 2131428796;

			// aapt resource value: 0x7f0b05bd
			public const int mvax_transfer_amount_ira_year_this_year = 2131428797;

			// aapt resource value: 0x7f0b05be
			public const int mvax_transfer_amount_message1 = 2131428798;

			// aapt resource value: 0x7f0b05bf
			public const int mvax_transfer_amount_message2 = 2131428799;

			// aapt resource value: 0x7f0b05c0
			public const int mvax_transfer_date_header = 2131428800;

			// aapt resource value: 0x7f0b05c1
			public const int mvax_transfer_date_message1 = 2131428801;

			// aapt resource value: 0x7f0b05c2
			public const int mvax_transfer_date_message2 = 2131428802;

			// aapt resource value: 0x7f0b05c3
			public const int mvax_transfer_estimated_post_date_label = 2131428803;

			// aapt resource value: 0x7f0b05c4
			public const int mvax_transfer_expected_withdraw = 2131428804;

			// aapt resource value: 0x7f0b05c5
			public const int mvax_transfer_external_accounts_account_account_field = 2131428805;

			// aapt resource value: 0x7f0b05c6
			public const int mvax_transfer_external_accounts_account_confirm_action = 2131428806;

			// aapt resource value: 0x7f0b05c7
			public const int mvax_transfer_external_accounts_account_delete_action = 2131428807;

			// aapt resource value: 0x7f0b05c8
			public const int mvax_transfer_external_accounts_account_edit_action = 2131428808;

			// aapt resource value: 0x7f0b05c9
			public const int mvax_transfer_external_accounts_account_edit_header = 2131428809;

			// aapt resource value: 0x7f0b05ca
			public const int mvax_transfer_external_accounts_account_edit_message1 = 2131428810;

			// aapt resource value: 0x7f0b05cb
			public const int mvax_transfer_external_accounts_account_edit_message2 = 2131428811;

			// aapt resource value: 0x7f0b05cc
			public const int mvax_transfer_external_accounts_account_edit_nickname = 2131428812;

			// aapt resource value: 0x7f0b05cd
			public const int mvax_transfer_external_accounts_account_edit_nickname_field = 2131428813;

			// aapt resource value: 0x7f0b05ce
			public const int mvax_transfer_external_accounts_account_institution_field = 2131428814;

			// aapt resource value: 0x7f0b05cf
			public const int mvax_transfer_external_accounts_account_member_field = 2131428815;

			// aapt resource value: 0x7f0b05d0
			public const int mvax_transfer_external_accounts_account_nickname_field = 2131428816;

			// aapt resource value: 0x7f0b05d1
			public const int mvax_transfer_external_accounts_account_nickname_field_help = 2131428817;

			// aapt resource value: 0x7f0b05d2
			public const int mvax_transfer_external_accounts_account_routing_field = 2131428818;

			// aapt resource value: 0x7f0b05d3
			public const int mvax_transfer_external_accounts_account_type_checking = 2131428819;

			// aapt resource value: 0x7f0b05d4
			public const int mvax_transfer_external_accounts_account_type_field = 2131428820;

			// aapt resource value: 0x7f0b05d5
			public const int mvax_transfer_external_accounts_account_type_savings = 2131428821;

			// aapt resource value: 0x7f0b05d6
			public const int mvax_transfer_external_accounts_aldevo_header = 2131428822;

			// aapt resource value: 0x7f0b05d7
			public const int mvax_transfer_external_accounts_confirm_action = 2131428823;

			// aapt resource value: 0x7f0b05d8
			public const int mvax_transfer_external_accounts_confirm_error_amount = 2131428824;

			// aapt resource value: 0x7f0b05d9
			public const int mvax_transfer_external_accounts_confirm_header = 2131428825;

			// aapt resource value: 0x7f0b05da
			public const int mvax_transfer_external_accounts_confirm_message1 = 2131428826;

			// aapt resource value: 0x7f0b05db
			public const int mvax_transfer_external_accounts_confirm_message2 = 2131428827;

			// aapt resource value: 0x7f0b05dc
			public const int mvax_transfer_external_accounts_external_header = 2131428828;

			// aapt resource value: 0x7f0b05dd
			public const int mvax_transfer_external_accounts_member_edit_header = 2131428829;

			// aapt resource value: 0x7f0b05de
			public const int mvax_transfer_external_accounts_member_edit_message = 2131428830;

			// aapt resource value: 0x7f0b05df
			public const int mvax_transfer_external_accounts_member_type_aldevo = 2131428831;

			// aapt resource value: 0x7f0b05e0
			public const int mvax_transfer_external_accounts_no_accounts_header = 2131428832;

			// aapt resource value: 0x7f0b05e1
			public const int mvax_transfer_external_accounts_no_accounts_message = 2131428833;

			// aapt resource value: 0x7f0b05e2
			public const int mvax_transfer_external_accounts_review_add_header = 2131428834;

			// aapt resource value: 0x7f0b05e3
			public const int mvax_transfer_external_accounts_review_add_header2 = 2131428835;

			// aapt resource value: 0x7f0b05e4
			public const int mvax_transfer_external_accounts_review_add_header3 = 2131428836;

			// aapt resource value: 0x7f0b05e5
			public const int mvax_transfer_external_accounts_review_add_message = 2131428837;

			// aapt resource value: 0x7f0b05e6
			public const int mvax_transfer_external_accounts_review_add_message2 = 2131428838;

			// aapt resource value: 0x7f0b05e7
			public const int mvax_transfer_external_accounts_review_add_message3 = 2131428839;

			// aapt resource value: 0x7f0b05e8
			public const int mvax_transfer_external_accounts_review_add_message4 = 2131428840;

			// aapt resource value: 0x7f0b05e9
			public const int mvax_transfer_external_accounts_start_number_field = 2131428841;

			// aapt resource value: 0x7f0b05ea
			public const int mvax_transfer_external_accounts_start_number_field_message1 = 2131428842;

			// aapt resource value: 0x7f0b05eb
			public const int mvax_transfer_external_accounts_start_number_inline_message1 = 2131428843;

			// aapt resource value: 0x7f0b05ec
			public const int mvax_transfer_external_accounts_start_type_field = 2131428844;

			// aapt resource value: 0x7f0b05ed
			public const int mvax_transfer_external_accounts_start_type_field_message1 = 2131428845;

			// aapt resource value: 0x7f0b05ee
			public const int mvax_transfer_external_accounts_title_tile = 2131428846;

			// aapt resource value: 0x7f0b05ef
			public const int mvax_transfer_history_details_character_left_message = 2131428847;

			// aapt resource value: 0x7f0b05f0
			public const int mvax_transfer_history_details_characters_left_message = 2131428848;

			// aapt resource value: 0x7f0b05f1
			public const int mvax_transfer_history_details_inquire_header = 2131428849;

			// aapt resource value: 0x7f0b05f2
			public const int mvax_transfer_history_details_inquire_message3 = 2131428850;

			// aapt resource value: 0x7f0b05f3
			public const int mvax_transfer_history_details_inquire_message4 = 2131428851;

			// aapt resource value: 0x7f0b05f4
			public const int mvax_transfer_history_inquire_action = 2131428852;

			// aapt resource value: 0x7f0b05f5
			public const int mvax_transfer_history_list_from_field = 2131428853;

			// aapt resource value: 0x7f0b05f6
			public const int mvax_transfer_history_list_process_date_field = 2131428854;

			// aapt resource value: 0x7f0b05f7
			public const int mvax_transfer_history_list_status_field = 2131428855;

			// aapt resource value: 0x7f0b05f8
			public const int mvax_transfer_history_list_title_tile = 2131428856;

			// aapt resource value: 0x7f0b05f9
			public const int mvax_transfer_history_list_to_field = 2131428857;

			// aapt resource value: 0x7f0b05fa
			public const int mvax_transfer_history_list_transfer_id_field = 2131428858;

			// aapt resource value: 0x7f0b05fb
			public const int mvax_transfer_list_edit_filters_action = 2131428859;

			// aapt resource value: 0x7f0b05fc
			public const int mvax_transfer_list_filter_sectionheader = 2131428860;

			// aapt resource value: 0x7f0b05fd
			public const int mvax_transfer_list_no_transactions = 2131428861;

			// aapt resource value: 0x7f0b05fe
			public const int mvax_transfer_memo_memo1 = 2131428862;

			// aapt resource value: 0x7f0b05ff
			public const int mvax_transfer_memo_message = 2131428863;

			// aapt resource value: 0x7f0b0600
			public const int mvax_transfer_memo_update_action = 2131428864;

			// aapt resource value: 0x7f0b0601
			public const int mvax_transfer_message_tile = 2131428865;

			// aapt resource value: 0x7f0b0602
			public const int mvax_transfer_review_header = 2131428866;

			// aapt resource value: 0x7f0b0603
			public const int mvax_transfer_review_memo_field = 2131428867;

			// aapt resource value: 0x7f0b0604
			public const int mvax_transfer_review_message1 = 2131428868;

			// aapt resource value: 0x7f0b0605
			public const int mvax_transfer_review_message11 = 2131428869;

			// aapt resource value: 0x7f0b0606
			public const int mvax_transfer_review_message2 = 2131428870;

			// aapt resource value: 0x7f0b0607
			public const int mvax_transfer_review_message3 = 2131428871;

			// aapt resource value: 0x7f0b0608
			public const int mvax_transfer_review_message4 = 2131428872;

			// aapt resource value: 0x7f0b0609
			public const int mvax_transfer_review_post_field = 2131428873;

			// aapt resource value: 0x7f0b060a
			public const int mvax_transfer_review_post_field_contextual = 2131428874;

			// aapt resource value: 0x7f0b060b
			public const int mvax_transfer_review_withdrawal_field = 2131428875;

			// aapt resource value: 0x7f0b060c
			public const int mvax_transfer_review_withdrawal_field_contextual = 2131428876;

			// aapt resource value: 0x7f0b060d
			public const int mvax_transfer_schedule_amount = 2131428877;

			// aapt resource value: 0x7f0b060e
			public const int mvax_transfer_schedule_delete = 2131428878;

			// aapt resource value: 0x7f0b060f
			public const int mvax_transfer_schedule_delete_failed = 2131428879;

			// aapt resource value: 0x7f0b0610
			public const int mvax_transfer_schedule_frequency = 2131428880;

			// aapt resource value: 0x7f0b0611
			public const int mvax_transfer_schedule_update = 2131428881;

			// aapt resource value: 0x7f0b0612
			public const int mvax_transfer_schedule_update_failed = 2131428882;

			// aapt resource value: 0x7f0b0613
			public const int mvax_transfer_scheduled_details_header = 2131428883;

			// aapt resource value: 0x7f0b0614
			public const int mvax_transfer_scheduled_details_message = 2131428884;

			// aapt resource value: 0x7f0b0615
			public const int mvax_transfer_scheduled_list_action = 2131428885;

			// aapt resource value: 0x7f0b0616
			public const int mvax_transfer_scheduled_list_header = 2131428886;

			// aapt resource value: 0x7f0b0617
			public const int mvax_transfer_scheduled_list_no_data = 2131428887;

			// aapt resource value: 0x7f0b0618
			public const int mvax_transfer_scheduled_list_none_found = 2131428888;

			// aapt resource value: 0x7f0b0619
			public const int mvax_transfer_scheduled_list_text_detail = 2131428889;

			// aapt resource value: 0x7f0b061a
			public const int mvax_transfer_scheduled_list_text_summary = 2131428890;

			// aapt resource value: 0x7f0b061b
			public const int mvax_transfer_scheduled_list_title_detail = 2131428891;

			// aapt resource value: 0x7f0b061c
			public const int mvax_transfer_scheduled_list_title_recurring = 2131428892;

			// aapt resource value: 0x7f0b061d
			public const int mvax_transfer_scheduled_list_title_tile = 2131428893;

			// aapt resource value: 0x7f0b061e
			public const int mvax_transfer_search_title = 2131428894;

			// aapt resource value: 0x7f0b061f
			public const int mvax_transfer_start_from_header = 2131428895;

			// aapt resource value: 0x7f0b0620
			public const int mvax_transfer_start_from_joint_account_header = 2131428896;

			// aapt resource value: 0x7f0b0621
			public const int mvax_transfer_start_from_message1 = 2131428897;

			// aapt resource value: 0x7f0b0622
			public const int mvax_transfer_step2_to_header = 2131428898;

			// aapt resource value: 0x7f0b0623
			public const int mvax_transfer_step2_to_message2 = 2131428899;

			// aapt resource value: 0x7f0b0624
			public const int mvax_transfer_title_tile = 2131428900;

			// aapt resource value: 0x7f0b0625
			public const int mvax_transfer_to_account_error_title = 2131428901;

			// aapt resource value: 0x7f0b0626
			public const int mvax_transfer_to_account_message2 = 2131428902;

			// aapt resource value: 0x7f0b0627
			public const int mvax_transfer_to_member_last_name_field = 2131428903;

			// aapt resource value: 0x7f0b0628
			public const int mvax_transfer_to_member_last_name_field_message1 = 2131428904;

			// aapt resource value: 0x7f0b0629
			public const int mvax_transfer_to_member_membership_field = 2131428905;

			// aapt resource value: 0x7f0b062a
			public const int mvax_transfer_to_member_membership_field_message1 = 2131428906;

			// aapt resource value: 0x7f0b062b
			public const int mvax_transfer_to_member_routing_field = 2131428907;

			// aapt resource value: 0x7f0b062c
			public const int mvax_transfer_to_member_routing_field_message1 = 2131428908;

			// aapt resource value: 0x7f0b062d
			public const int mvax_transfer_to_member_routing_inline_message1 = 2131428909;

			// aapt resource value: 0x7f0b062e
			public const int mvax_transfer_withdraw_post = 2131428910;

			// aapt resource value: 0x7f0b062f
			public const int mvax_welcome_becomeamember_header = 2131428911;

			// aapt resource value: 0x7f0b0630
			public const int mvax_welcome_cta1 = 2131428912;

			// aapt resource value: 0x7f0b0631
			public const int mvax_welcome_login_button = 2131428913;

			// aapt resource value: 0x7f0b0632
			public const int mvax_welcome_login_header = 2131428914;

			// aapt resource value: 0x7f0b0633
			public const int mvax_welcome_login_message = 2131428915;

			// aapt resource value: 0x7f0b0634
			public const int mvax_welcome_message1 = 2131428916;

			// aapt resource value: 0x7f0b0635
			public const int mvax_welcome_title_name = 2131428917;

			// aapt resource value: 0x7f0b0636
			public const int mvax_welcome_title_no_name = 2131428918;

			// aapt resource value: 0x7f0b0637
			public const int search_button = 2131428919;

			// aapt resource value: 0x7f0b0638
			public const int webview_pdf_view_as = 2131428920;
		}
		
		public partial class Style
		{
			// aapt resource value: 0x7f0f0000
			public const int AldevoNumberField = 2131689472;

			// aapt resource value: 0x7f0f0001
			public const int AppTheme = 2131689473;

			// aapt resource value: 0x7f0f0002
			public const int AppTheme_Blue = 2131689474;

			// aapt resource value: 0x7f0f0003
			public const int AppTheme_Translucent = 2131689475;

			// aapt resource value: 0x7f0f0004
			public const int BodyRegular = 2131689476;

			// aapt resource value: 0x7f0f0005
			public const int CalendarTextAppearance = 2131689477;

			// aapt resource value: 0x7f0f0006
			public const int form_field_entry_text_style = 2131689478;

			// aapt resource value: 0x7f0f0007
			public const int MediumRoboto = 2131689479;

			// aapt resource value: 0x7f0f0008
			public const int SmallRobotoVeryLightGray = 2131689480;

			// aapt resource value: 0x7f0f0009
			public const int TransparentStatusBar = 2131689481;

			static Style()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}

			private Style()
			{
			}
		}
		
		public partial class Styleable
		{
			public const int AldevoRecyclerView_footerTemplate = 0;

			public const int AldevoRecyclerView_headerTemplate = 1;

			public const int AldevoRecyclerView_sectionTemplate = 2;

			public const int CalendarView_endDateBackground = 0;

			public const int CalendarView_startDateBackground = 1;

			public const int DayView_state_post_date = 0;

			public const int DayView_state_selectable_day = 1;

			public const int DayView_state_today = 2;

			public const int MaxWidthEditText_android_maxWidth = 0;

			public const int MaxWidthEditText_maxWidth = 0;

			public const int MonthLayout_dividerDrawable = 0;

			public const int MvxViewPager_pageWidth = 0;

			public const int PuzzlePieceFrameLayout_pieceStyle = 0;

			public const int SectionRecyclerView_sectionTemplate = 0;

			public const int TextView_drawableLeft = 0;

			public const int TextView_drawablePadding = 1;

			public const int TextView_drawableRight = 2;

			public const int TextView_drawableTint = 3;

			public const int TextView_htmlEnabled = 4;

			public const int TintableImageView_tint = 0;

			public const int YieldLayout_layout = 0;
		}
	}
}
#pragma warning restore 1591
