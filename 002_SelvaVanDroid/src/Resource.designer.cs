#pragma warning disable 1591

namespace SelvaVan.Droid
{
	/// <summary>
	///  Auto-generated class. Represents the app resources
	/// </summary>
	public partial class Resource
	{
		public partial class Id
		{
			public const int ALT = 2131624006;

			public const int CTRL = 2131624007;

			public const int FUNCTION = 2131624008;

			public const int META = 2131624009;

			public const int MvvmCrossTagId = 2131623972;

			public const int MvxBindingTagUnique = 2131623973;

			public const int SHIFT = 2131624010;

			public const int SYM = 2131624011;

			public const int accessibility = 2131624203;

			public const int account_list_coord_layout = 2131624245;

			public const int account_list_header = 2131624275;

			public const int account_list_wrapper = 2131624276;

			public const int action0 = 2131624286;

			public const int actionBtn = 2131624177;

			public const int action_bar = 2131624105;

			public const int action_bar_activity_content = 2131623937;

			public const int action_bar_container = 2131624104;

			public const int action_bar_root = 2131624100;

			public const int action_bar_spinner = 2131623938;

			public const int action_bar_subtitle = 2131624070;

			public const int action_bar_title = 2131624069;

			public const int action_container = 2131624283;

			public const int action_context_bar = 2131624106;

			public const int action_divider = 2131624290;

			public const int action_image = 2131624284;

			public const int action_menu_divider = 2131623939;

			public const int action_menu_presenter = 2131623940;

			public const int action_mode_bar = 2131624102;

			public const int action_mode_bar_stub = 2131624101;

			public const int action_mode_close_button = 2131624071;

			public const int action_text = 2131624285;

			public const int actions = 2131624299;

			public const int activity_chooser_view_content = 2131624072;

			public const int add = 2131623995;

			public const int address = 2131624122;

			public const int address1 = 2131624264;

			public const int address2 = 2131624265;

			public const int adjust_height = 2131623979;

			public const int adjust_width = 2131623980;

			public const int alertTitle = 2131624091;

			public const int all = 2131624048;

			public const int aldevo_logo = 2131624197;

			public const int always = 2131624012;

			public const int amounts_wrapper = 2131624274;

			public const int appBarLayout = 2131624238;

			public const int appbar = 2131624162;

			public const int arrow = 2131624282;

			public const int async = 2131624049;

			public const int auth_code_failed_otc = 2131624133;

			public const int auth_code_page = 2131624138;

			public const int auto = 2131623984;

			public const int back_button = 2131624219;

			public const int baseline = 2131624065;

			public const int become_a_member = 2131624207;

			public const int beginning = 2131624003;

			public const int blocking = 2131624050;

			public const int bottom = 2131624017;

			public const int bottom_bubble = 2131624195;

			public const int bottom_navigation = 2131624173;

			public const int bt_send = 2131624256;

			public const int btn_cancel = 2131624247;

			public const int btn_complete = 2131624248;

			public const int btn_next = 2131624262;

			public const int btn_previous = 2131624260;

			public const int btn_primary = 2131624258;

			public const int buttonPanel = 2131624078;

			public const int button_cancel = 2131624255;

			public const int button_pin = 2131624254;

			public const int calendar = 2131624183;

			public const int call_support = 2131624136;

			public const int cancel_action = 2131624287;

			public const int cancel_search_button = 2131624129;

			public const int center = 2131624025;

			public const int center_horizontal = 2131624029;

			public const int center_vertical = 2131624030;

			public const int check_image = 2131624278;

			public const int checkbox = 2131624098;

			public const int chronometer = 2131624295;

			public const int city = 2131624266;

			public const int clearBtn = 2131624270;

			public const int clip_horizontal = 2131624045;

			public const int clip_vertical = 2131624046;

			public const int close = 2131624155;

			public const int closeXBtn = 2131624175;

			public const int collapseActionView = 2131624013;

			public const int collapsing_toolbar = 2131624239;

			public const int column = 2131624053;

			public const int column_reverse = 2131624054;

			public const int container = 2131624121;

			public const int content = 2131624094;

			public const int contentPanel = 2131624081;

			public const int coordinator = 2131624161;

			public const int custom = 2131624088;

			public const int customPanel = 2131624087;

			public const int dark = 2131623985;

			public const int decor_content_parent = 2131624103;

			public const int def = 2131624066;

			public const int default_activity_button = 2131624075;

			public const int deleteBtn = 2131624211;

			public const int description = 2131624176;

			public const int design_bottom_sheet = 2131624231;

			public const int design_menu_item_action_area = 2131624236;

			public const int design_menu_item_action_area_stub = 2131624235;

			public const int design_menu_item_text = 2131624234;

			public const int design_navigation_view = 2131624233;

			public const int dest = 2131624067;

			public const int detail_container = 2131624186;

			public const int dialog_container = 2131624174;

			public const int different_question = 2131624153;

			public const int disableHome = 2131623989;

			public const int dismissBtn = 2131624178;

			public const int distance = 2131624277;

			public const int edit_answer = 2131624152;

			public const int edit_auth_code = 2131624140;

			public const int edit_query = 2131624107;

			public const int enable = 2131624180;

			public const int end = 2131624004;

			public const int end_padder = 2131624301;

			public const int enroll = 2131624206;

			public const int enterAlways = 2131624019;

			public const int enterAlwaysCollapsed = 2131624020;

			public const int error_message = 2131624139;

			public const int etFromAmount = 2131624192;

			public const int etToAmount = 2131624193;

			public const int et_body = 2131624157;

			public const int et_subject = 2131624156;

			public const int et_value = 2131624216;

			public const int exitUntilCollapsed = 2131624021;

			public const int expand_activities_button = 2131624073;

			public const int expanded_menu = 2131624097;

			public const int fill = 2131624042;

			public const int fill_horizontal = 2131624047;

			public const int fill_vertical = 2131624031;

			public const int filled = 2131624043;

			public const int filter = 2131624279;

			public const int find_atms = 2131624208;

			public const int fingerprint_container = 2131624249;

			public const int fingerprint_description = 2131624251;

			public const int fingerprint_icon = 2131624252;

			public const int fingerprint_status = 2131624253;

			public const int fingerprint_title = 2131624250;

			public const int @fixed = 2131624040;

			public const int flash = 2131624220;

			public const int flex_end = 2131624060;

			public const int flex_start = 2131624061;

			public const int forever = 2131624051;

			public const int form_button_container = 2131624246;

			public const int freeformanswer = 2131624150;

			public const int ghost_view = 2131623946;

			public const int go_to_login = 2131624137;

			public const int group_divider = 2131624093;

			public const int header = 2131624134;

			public const int heading = 2131624242;

			public const int help = 2131624311;

			public const int history_date_from_edittext = 2131624190;

			public const int history_date_to_edittext = 2131624191;

			public const int history_filter_30_days_button = 2131624187;

			public const int history_filter_60_days_button = 2131624188;

			public const int history_filter_90_days_button = 2131624189;

			public const int home = 2131623941;

			public const int homeAsUp = 2131623990;

			public const int hybrid = 2131623974;

			public const int icon = 2131624077;

			public const int icon_group = 2131624300;

			public const int icon_only = 2131623981;

			public const int ifRoom = 2131624014;

			public const int image = 2131624074;

			public const int img_report_fraud = 2131624257;

			public const int img_success = 2131624223;

			public const int info = 2131624296;

			public const int inputField = 2131624269;

			public const int inquireBtn = 2131624226;

			public const int instructions = 2131624222;

			public const int italic = 2131624052;

			public const int item_touch_helper_previous_elevation = 2131623936;

			public const int labeled = 2131624026;

			public const int largeLabel = 2131624229;

			public const int left = 2131624032;

			public const int legal = 2131624202;

			public const int light = 2131623986;

			public const int line1 = 2131623964;

			public const int line3 = 2131623965;

			public const int listMode = 2131623987;

			public const int list_item = 2131624076;

			public const int login = 2131624200;

			public const int login_finger = 2131624205;

			public const int login_pin = 2131624204;

			public const int manage_payee_wrapper_history = 2131624212;

			public const int manage_payee_wrapper_info = 2131624209;

			public const int map_overlay = 2131624130;

			public const int map_view = 2131624124;

			public const int masked = 2131624304;

			public const int master_container = 2131624215;

			public const int media_actions = 2131624289;

			public const int menu_action_help = 2131624166;

			public const int menu_btm_nav_accounts = 2131624306;

			public const int menu_btm_nav_bills = 2131624307;

			public const int menu_btm_nav_deposit = 2131624308;

			public const int menu_btm_nav_more = 2131624310;

			public const int menu_btm_nav_transfer = 2131624309;

			public const int message = 2131624120;

			public const int messageCountText = 2131624165;

			public const int messageIconLayout = 2131624163;

			public const int middle = 2131624005;

			public const int mini = 2131624037;

			public const int month = 2131624280;

			public const int mtrl_child_content_container = 2131623956;

			public const int mtrl_internal_children_alpha_tag = 2131623957;

			public const int multiply = 2131623996;

			public const int navigation_header_container = 2131624232;

			public const int never = 2131624015;

			public const int next = 2131624154;

			public const int no_thanks = 2131624181;

			public const int no_transactions_layout = 2131624263;

			public const int none = 2131623975;

			public const int normal = 2131623976;

			public const int notification_background = 2131624298;

			public const int notification_main_column = 2131624292;

			public const int notification_main_column_container = 2131624291;

			public const int nowrap = 2131624057;

			public const int number = 2131624179;

			public const int orangeBubble = 2131624164;

			public const int outline = 2131624044;

			public const int overlay = 2131624218;

			public const int pager = 2131624145;

			public const int parallax = 2131624035;

			public const int parentPanel = 2131624080;

			public const int parent_matrix = 2131623947;

			public const int password = 2131624199;

			public const int pin = 2131624036;

			public const int pin_entry = 2131624160;

			public const int preview = 2131624217;

			public const int preview_image_color = 2131624221;

			public const int primaryAccountHolder = 2131624240;

			public const int progress = 2131624132;

			public const int progress_circular = 2131623942;

			public const int progress_horizontal = 2131623943;

			public const int radio = 2131624099;

			public const int recycler = 2131624131;

			public const int recycler_account_info = 2131624244;

			public const int recycler_history = 2131624214;

			public const int recycler_history_detail = 2131624148;

			public const int recycler_payee_info = 2131624210;

			public const int recycler_transactions = 2131624243;

			public const int recycler_transfer_history = 2131624146;

			public const int reportBtn = 2131624225;

			public const int resend_code = 2131624141;

			public const int reset_password = 2131624194;

			public const int retry = 2131624224;

			public const int right = 2131624033;

			public const int right_bubble = 2131624196;

			public const int right_icon = 2131624297;

			public const int right_side = 2131624293;

			public const int root = 2131624159;

			public const int row = 2131624055;

			public const int row_reverse = 2131624056;

			public const int satellite = 2131623977;

			public const int save_image_matrix = 2131623948;

			public const int save_non_transition_alpha = 2131623949;

			public const int save_scale_type = 2131623950;

			public const int screen = 2131623997;

			public const int scroll = 2131624022;

			public const int scrollIndicatorDown = 2131624086;

			public const int scrollIndicatorUp = 2131624082;

			public const int scrollView = 2131624083;

			public const int scrollable = 2131624041;

			public const int searchItem = 2131624213;

			public const int search_badge = 2131624109;

			public const int search_bar = 2131624108;

			public const int search_button = 2131624110;

			public const int search_close_btn = 2131624115;

			public const int search_container = 2131624127;

			public const int search_edit_frame = 2131624111;

			public const int search_field = 2131624128;

			public const int search_go_btn = 2131624117;

			public const int search_mag_icon = 2131624112;

			public const int search_plate = 2131624113;

			public const int search_src_text = 2131624114;

			public const int search_voice_btn = 2131624118;

			public const int section_content = 2131624273;

			public const int section_header = 2131624281;

			public const int select_dialog_listview = 2131624119;

			public const int selected = 2131624027;

			public const int sendMessage = 2131624158;

			public const int sendMsgBtn = 2131624185;

			public const int send_code_to_email = 2131624142;

			public const int services_container = 2131624123;

			public const int shortcut = 2131624095;

			public const int showCustom = 2131623991;

			public const int showHome = 2131623992;

			public const int showTitle = 2131623993;

			public const int signOffTextView = 2131624171;

			public const int signoff = 2131624305;

			public const int smallLabel = 2131624228;

			public const int snackbar_action = 2131623958;

			public const int snackbar_text = 2131623959;

			public const int snap = 2131624023;

			public const int snapMargins = 2131624024;

			public const int space_around = 2131624062;

			public const int space_between = 2131624063;

			public const int space_evenly = 2131624064;

			public const int spacer = 2131624079;

			public const int split_action_bar = 2131623944;

			public const int src = 2131624068;

			public const int src_atop = 2131623998;

			public const int src_in = 2131623999;

			public const int src_over = 2131624000;

			public const int standard = 2131623982;

			public const int star = 2131624302;

			public const int start = 2131624034;

			public const int state = 2131624267;

			public const int status_bar_latest_event_content = 2131624288;

			public const int stretch = 2131624039;

			public const int subheader = 2131624149;

			public const int subheading = 2131624241;

			public const int submenuarrow = 2131624096;

			public const int submit = 2131624271;

			public const int submit_area = 2131624116;

			public const int support_message = 2131624135;

			public const int swiperefresh = 2131624144;

			public const int tabMode = 2131623988;

			public const int tabs = 2131624126;

			public const int tag_transition_group = 2131623966;

			public const int tag_unhandled_key_event_manager = 2131623967;

			public const int tag_unhandled_key_listeners = 2131623968;

			public const int terrain = 2131623978;

			public const int text = 2131623969;

			public const int text2 = 2131623970;

			public const int textSpacerNoButtons = 2131624085;

			public const int textSpacerNoTitle = 2131624084;

			public const int textStart = 2131624038;

			public const int text_input_password_toggle = 2131624237;

			public const int text_required = 2131624151;

			public const int text_success = 2131624184;

			public const int textinput_counter = 2131623960;

			public const int textinput_error = 2131623961;

			public const int textinput_helper_text = 2131623962;

			public const int time = 2131624294;

			public const int title = 2131623971;

			public const int titleDividerNoCustom = 2131624092;

			public const int title_template = 2131624090;

			public const int toolbar = 2131624143;

			public const int toolbar_account_balance_balance = 2131624169;

			public const int toolbar_account_balance_label = 2131624168;

			public const int toolbar_account_balance_wrapper = 2131624167;

			public const int toolbar_container = 2131624125;

			public const int toolbar_title = 2131624170;

			public const int top = 2131624018;

			public const int topPanel = 2131624089;

			public const int touch_outside = 2131624230;

			public const int transfer_history_text_input = 2131624147;

			public const int transition_current_scene = 2131623951;

			public const int transition_layout_save = 2131623952;

			public const int transition_position = 2131623953;

			public const int transition_scene_layoutid_cache = 2131623954;

			public const int transition_transform = 2131623955;

			public const int trouble_logging_in = 2131624201;

			public const int tv_hint = 2131624272;

			public const int uniform = 2131624001;

			public const int unlabeled = 2131624028;

			public const int up = 2131623945;

			public const int useLogo = 2131623994;

			public const int username = 2131624198;

			public const int viewAsPDF = 2131624182;

			public const int view_offset_helper = 2131623963;

			public const int viewpager = 2131624172;

			public const int visible = 2131624303;

			public const int webview = 2131624227;

			public const int wide = 2131623983;

			public const int withText = 2131624016;

			public const int workflow_button_container = 2131624259;

			public const int workflow_progress = 2131624261;

			public const int wrap = 2131624058;

			public const int wrap_content = 2131624002;

			public const int wrap_reverse = 2131624059;

			public const int zipcode = 2131624268;

			static Id()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}

			private Id()
			{
			}
		}
		
		public partial class Integer
		{
			public const int abc_config_activityDefaultDur = 2131361793;

			public const int abc_config_activityShortDur = 2131361794;

			public const int account_detail_title_visibility = 2131361817;

			public const int app_bar_elevation_anim_duration = 2131361798;

			public const int bottom_sheet_slide_duration = 2131361799;

			public const int cancel_button_image_alpha = 2131361795;

			public const int challenge_questions_column_count = 2131361813;

			public const int challenge_questions_settings_column_count = 2131361814;

			public const int config_tooltipAnimTime = 2131361796;

			public const int dashboard_tab_mode = 2131361816;

			public const int design_snackbar_text_max_lines = 2131361797;

			public const int design_tab_indicator_anim_duration_ms = 2131361800;

			public const int @fixed = 2131361812;

			public const int google_play_services_version = 2131361792;

			public const int hide_password_duration = 2131361801;

			public const int item_swipeable_arrow_visibility = 2131361815;

			public const int mtrl_btn_anim_delay_ms = 2131361802;

			public const int mtrl_btn_anim_duration_ms = 2131361803;

			public const int mtrl_chip_anim_duration = 2131361804;

			public const int mtrl_tab_indicator_anim_duration_ms = 2131361805;

			public const int scrollable = 2131361811;

			public const int show_password_duration = 2131361806;

			public const int status_bar_notification_info_maxnum = 2131361807;

			public const int view_gone = 2131361810;

			public const int view_invisible = 2131361809;

			public const int view_visible = 2131361808;

			static Integer()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}

			private Integer()
			{
			}
		}
		
		public partial class Interpolator
		{
			public const int mtrl_fast_out_linear_in = 2131230720;

			public const int mtrl_fast_out_slow_in = 2131230721;

			public const int mtrl_linear = 2131230722;

			public const int mtrl_linear_out_slow_in = 2131230723;

			static Interpolator()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}

			private Interpolator()
			{
			}
		}
	}
}
#pragma warning restore 1591
