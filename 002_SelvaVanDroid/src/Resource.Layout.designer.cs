#pragma warning disable 1591

namespace SelvaVan.Droid {
	
	
	public partial class Resource {
		
		public partial class Layout {
			
			// aapt resource value: 0x7f050000
			public const int abc_action_bar_title_item = 2131034112;
			
			// aapt resource value: 0x7f050001
			public const int abc_action_bar_up_container = 2131034113;
			
			// aapt resource value: 0x7f050002
			public const int abc_action_menu_item_layout = 2131034114;
			
			// aapt resource value: 0x7f050003
			public const int abc_action_menu_layout = 2131034115;
			
			// aapt resource value: 0x7f050004
			public const int abc_action_mode_bar = 2131034116;
			
			// aapt resource value: 0x7f050005
			public const int abc_action_mode_close_item_material = 2131034117;
			
			// aapt resource value: 0x7f050006
			public const int abc_activity_chooser_view = 2131034118;
			
			// aapt resource value: 0x7f050007
			public const int abc_activity_chooser_view_list_item = 2131034119;
			
			// aapt resource value: 0x7f050008
			public const int abc_alert_dialog_button_bar_material = 2131034120;
			
			// aapt resource value: 0x7f050009
			public const int abc_alert_dialog_material = 2131034121;
			
			// aapt resource value: 0x7f05000a
			public const int abc_alert_dialog_title_material = 2131034122;
			
			// aapt resource value: 0x7f05000b
			public const int abc_cascading_menu_item_layout = 2131034123;
			
			// aapt resource value: 0x7f05000c
			public const int abc_dialog_title_material = 2131034124;
			
			// aapt resource value: 0x7f05000d
			public const int abc_expanded_menu_layout = 2131034125;
			
			// aapt resource value: 0x7f05000e
			public const int abc_list_menu_item_checkbox = 2131034126;
			
			// aapt resource value: 0x7f05000f
			public const int abc_list_menu_item_icon = 2131034127;
			
			// aapt resource value: 0x7f050010
			public const int abc_list_menu_item_layout = 2131034128;
			
			// aapt resource value: 0x7f050011
			public const int abc_list_menu_item_radio = 2131034129;
			
			// aapt resource value: 0x7f050012
			public const int abc_popup_menu_header_item_layout = 2131034130;
			
			// aapt resource value: 0x7f050013
			public const int abc_popup_menu_item_layout = 2131034131;
			
			// aapt resource value: 0x7f050014
			public const int abc_screen_content_include = 2131034132;
			
			// aapt resource value: 0x7f050015
			public const int abc_screen_simple = 2131034133;
			
			// aapt resource value: 0x7f050016
			public const int abc_screen_simple_overlay_action_mode = 2131034134;
			
			// aapt resource value: 0x7f050017
			public const int abc_screen_toolbar = 2131034135;
			
			// aapt resource value: 0x7f050018
			public const int abc_search_dropdown_item_icons_2line = 2131034136;
			
			// aapt resource value: 0x7f050019
			public const int abc_search_view = 2131034137;
			
			// aapt resource value: 0x7f05001a
			public const int abc_select_dialog_material = 2131034138;
			
			// aapt resource value: 0x7f05001b
			public const int abc_tooltip = 2131034139;
			
			// aapt resource value: 0x7f05001c
			public const int activity_account_detail = 2131034140;
			
			// aapt resource value: 0x7f05001d
			public const int activity_atm_detail = 2131034141;
			
			// aapt resource value: 0x7f05001e
			public const int activity_atm_locator = 2131034142;
			
			// aapt resource value: 0x7f05001f
			public const int activity_auth_code_failed_sms_email = 2131034143;
			
			// aapt resource value: 0x7f050020
			public const int activity_authentication_code = 2131034144;
			
			// aapt resource value: 0x7f050021
			public const int activity_balance_preview = 2131034145;
			
			// aapt resource value: 0x7f050022
			public const int activity_bill_pay_agg_history = 2131034146;
			
			// aapt resource value: 0x7f050023
			public const int activity_bill_pay_history_inquiry = 2131034147;
			
			// aapt resource value: 0x7f050024
			public const int activity_bill_pay_history_item_detail = 2131034148;
			
			// aapt resource value: 0x7f050025
			public const int activity_challenge_question = 2131034149;
			
			// aapt resource value: 0x7f050026
			public const int activity_challenge_question_settings = 2131034150;
			
			// aapt resource value: 0x7f050027
			public const int activity_check_image = 2131034151;
			
			// aapt resource value: 0x7f050028
			public const int activity_compose_new_message = 2131034152;
			
			// aapt resource value: 0x7f050029
			public const int activity_confirm_pin = 2131034153;
			
			// aapt resource value: 0x7f05002a
			public const int activity_create_pin = 2131034154;
			
			// aapt resource value: 0x7f05002b
			public const int activity_dashboard = 2131034155;
			
			// aapt resource value: 0x7f05002c
			public const int activity_deposit_history = 2131034156;
			
			// aapt resource value: 0x7f05002d
			public const int activity_dialog = 2131034157;
			
			// aapt resource value: 0x7f05002e
			public const int activity_dialog_atm_rebate = 2131034158;
			
			// aapt resource value: 0x7f05002f
			public const int activity_dialog_feature_not_available = 2131034159;
			
			// aapt resource value: 0x7f050030
			public const int activity_dialog_fingerprints_updated = 2131034160;
			
			// aapt resource value: 0x7f050031
			public const int activity_dialog_incorrect_answer = 2131034161;
			
			// aapt resource value: 0x7f050032
			public const int activity_dialog_micr = 2131034162;
			
			// aapt resource value: 0x7f050033
			public const int activity_dialog_small = 2131034163;
			
			// aapt resource value: 0x7f050034
			public const int activity_disclaimer = 2131034164;
			
			// aapt resource value: 0x7f050035
			public const int activity_edit_pay_from = 2131034165;
			
			// aapt resource value: 0x7f050036
			public const int activity_edit_payee_address = 2131034166;
			
			// aapt resource value: 0x7f050037
			public const int activity_enable_balance_preview = 2131034167;
			
			// aapt resource value: 0x7f050038
			public const int activity_enable_fingerprint = 2131034168;
			
			// aapt resource value: 0x7f050039
			public const int activity_enable_pin = 2131034169;
			
			// aapt resource value: 0x7f05003a
			public const int activity_esign = 2131034170;
			
			// aapt resource value: 0x7f05003b
			public const int activity_field_entry = 2131034171;
			
			// aapt resource value: 0x7f05003c
			public const int activity_form_date = 2131034172;
			
			// aapt resource value: 0x7f05003d
			public const int activity_getting_session_details = 2131034173;
			
			// aapt resource value: 0x7f05003e
			public const int activity_help = 2131034174;
			
			// aapt resource value: 0x7f05003f
			public const int activity_history_filters = 2131034175;
			
			// aapt resource value: 0x7f050040
			public const int activity_locked_out_auth_code = 2131034176;
			
			// aapt resource value: 0x7f050041
			public const int activity_login = 2131034177;
			
			// aapt resource value: 0x7f050042
			public const int activity_login_pin = 2131034178;
			
			// aapt resource value: 0x7f050043
			public const int activity_manage_deposit = 2131034179;
			
			// aapt resource value: 0x7f050044
			public const int activity_manage_payee = 2131034180;
			
			// aapt resource value: 0x7f050045
			public const int activity_manage_payment = 2131034181;
			
			// aapt resource value: 0x7f050046
			public const int activity_manage_payments = 2131034182;
			
			// aapt resource value: 0x7f050047
			public const int activity_manage_scheduled_transfers = 2131034183;
			
			// aapt resource value: 0x7f050048
			public const int activity_manage_transfer_account = 2131034184;
			
			// aapt resource value: 0x7f050049
			public const int activity_message_center_container = 2131034185;
			
			// aapt resource value: 0x7f05004a
			public const int activity_message_workflow = 2131034186;
			
			// aapt resource value: 0x7f05004b
			public const int activity_message_workflow_container = 2131034187;
			
			// aapt resource value: 0x7f05004c
			public const int activity_more_container = 2131034188;
			
			// aapt resource value: 0x7f05004d
			public const int activity_number_of_payments = 2131034189;
			
			// aapt resource value: 0x7f05004e
			public const int activity_options_form = 2131034190;
			
			// aapt resource value: 0x7f05004f
			public const int activity_payees = 2131034191;
			
			// aapt resource value: 0x7f050050
			public const int activity_report_fraud = 2131034192;
			
			// aapt resource value: 0x7f050051
			public const int activity_review_scheduled_transfer = 2131034193;
			
			// aapt resource value: 0x7f050052
			public const int activity_scan_check = 2131034194;
			
			// aapt resource value: 0x7f050053
			public const int activity_settings_card_management = 2131034195;
			
			// aapt resource value: 0x7f050054
			public const int activity_settings_detail_container = 2131034196;
			
			// aapt resource value: 0x7f050055
			public const int activity_settings_personal_info = 2131034197;
			
			// aapt resource value: 0x7f050056
			public const int activity_splash = 2131034198;
			
			// aapt resource value: 0x7f050057
			public const int activity_success = 2131034199;
			
			// aapt resource value: 0x7f050058
			public const int activity_system_maintenance = 2131034200;
			
			// aapt resource value: 0x7f050059
			public const int activity_transaction_details = 2131034201;
			
			// aapt resource value: 0x7f05005a
			public const int activity_transaction_filters = 2131034202;
			
			// aapt resource value: 0x7f05005b
			public const int activity_transfer_accounts = 2131034203;
			
			// aapt resource value: 0x7f05005c
			public const int activity_transfer_edit_nickname = 2131034204;
			
			// aapt resource value: 0x7f05005d
			public const int activity_transfer_history = 2131034205;
			
			// aapt resource value: 0x7f05005e
			public const int activity_transfer_history_detail = 2131034206;
			
			// aapt resource value: 0x7f05005f
			public const int activity_transfer_history_inquiry = 2131034207;
			
			// aapt resource value: 0x7f050060
			public const int activity_update_address = 2131034208;
			
			// aapt resource value: 0x7f050061
			public const int activity_webview = 2131034209;
			
			// aapt resource value: 0x7f050062
			public const int activity_workflow_container = 2131034210;
			
			// aapt resource value: 0x7f050063
			public const int design_bottom_navigation_item = 2131034211;
			
			// aapt resource value: 0x7f050064
			public const int design_bottom_sheet_dialog = 2131034212;
			
			// aapt resource value: 0x7f050065
			public const int design_layout_snackbar = 2131034213;
			
			// aapt resource value: 0x7f050066
			public const int design_layout_snackbar_include = 2131034214;
			
			// aapt resource value: 0x7f050067
			public const int design_layout_tab_icon = 2131034215;
			
			// aapt resource value: 0x7f050068
			public const int design_layout_tab_text = 2131034216;
			
			// aapt resource value: 0x7f050069
			public const int design_menu_item_action_area = 2131034217;
			
			// aapt resource value: 0x7f05006a
			public const int design_navigation_item = 2131034218;
			
			// aapt resource value: 0x7f05006b
			public const int design_navigation_item_header = 2131034219;
			
			// aapt resource value: 0x7f05006c
			public const int design_navigation_item_separator = 2131034220;
			
			// aapt resource value: 0x7f05006d
			public const int design_navigation_item_subheader = 2131034221;
			
			// aapt resource value: 0x7f05006e
			public const int design_navigation_menu = 2131034222;
			
			// aapt resource value: 0x7f05006f
			public const int design_navigation_menu_item = 2131034223;
			
			// aapt resource value: 0x7f050070
			public const int design_text_input_password_icon = 2131034224;
			
			// aapt resource value: 0x7f050071
			public const int fragment_account_detail = 2131034225;
			
			// aapt resource value: 0x7f050072
			public const int fragment_account_list = 2131034226;
			
			// aapt resource value: 0x7f050073
			public const int fragment_accounts = 2131034227;
			
			// aapt resource value: 0x7f050074
			public const int fragment_add_funds = 2131034228;
			
			// aapt resource value: 0x7f050075
			public const int fragment_atm_card_disclaimer = 2131034229;
			
			// aapt resource value: 0x7f050076
			public const int fragment_challenge_question = 2131034230;
			
			// aapt resource value: 0x7f050077
			public const int fragment_choose_card_image = 2131034231;
			
			// aapt resource value: 0x7f050078
			public const int fragment_choose_delivery = 2131034232;
			
			// aapt resource value: 0x7f050079
			public const int fragment_choose_member = 2131034233;
			
			// aapt resource value: 0x7f05007a
			public const int fragment_choose_replace_card = 2131034234;
			
			// aapt resource value: 0x7f05007b
			public const int fragment_choose_state = 2131034235;
			
			// aapt resource value: 0x7f05007c
			public const int fragment_date_selection = 2131034236;
			
			// aapt resource value: 0x7f05007d
			public const int fragment_deposit_landing = 2131034237;
			
			// aapt resource value: 0x7f05007e
			public const int fragment_deposit_to = 2131034238;
			
			// aapt resource value: 0x7f05007f
			public const int fragment_disclaimer = 2131034239;
			
			// aapt resource value: 0x7f050080
			public const int fragment_enter_payee_address = 2131034240;
			
			// aapt resource value: 0x7f050081
			public const int fragment_field_entry = 2131034241;
			
			// aapt resource value: 0x7f050082
			public const int fragment_fingerprint_login = 2131034242;
			
			// aapt resource value: 0x7f050083
			public const int fragment_help_detail = 2131034243;
			
			// aapt resource value: 0x7f050084
			public const int fragment_lost_stolen = 2131034244;
			
			// aapt resource value: 0x7f050085
			public const int fragment_message_center_detail = 2131034245;
			
			// aapt resource value: 0x7f050086
			public const int fragment_message_center_landing = 2131034246;
			
			// aapt resource value: 0x7f050087
			public const int fragment_my_cards_travel_notification = 2131034247;
			
			// aapt resource value: 0x7f050088
			public const int fragment_new_card_unavailable = 2131034248;
			
			// aapt resource value: 0x7f050089
			public const int fragment_options = 2131034249;
			
			// aapt resource value: 0x7f05008a
			public const int fragment_pay_bills = 2131034250;
			
			// aapt resource value: 0x7f05008b
			public const int fragment_pay_from = 2131034251;
			
			// aapt resource value: 0x7f05008c
			public const int fragment_pay_to = 2131034252;
			
			// aapt resource value: 0x7f05008d
			public const int fragment_profile_app_login = 2131034253;
			
			// aapt resource value: 0x7f05008e
			public const int fragment_review_add_payee = 2131034254;
			
			// aapt resource value: 0x7f05008f
			public const int fragment_review_add_transfer = 2131034255;
			
			// aapt resource value: 0x7f050090
			public const int fragment_review_deposit = 2131034256;
			
			// aapt resource value: 0x7f050091
			public const int fragment_review_new_card = 2131034257;
			
			// aapt resource value: 0x7f050092
			public const int fragment_review_pay_bill = 2131034258;
			
			// aapt resource value: 0x7f050093
			public const int fragment_review_replace_card = 2131034259;
			
			// aapt resource value: 0x7f050094
			public const int fragment_review_transfer = 2131034260;
			
			// aapt resource value: 0x7f050095
			public const int fragment_review_travel_notifications = 2131034261;
			
			// aapt resource value: 0x7f050096
			public const int fragment_settings = 2131034262;
			
			// aapt resource value: 0x7f050097
			public const int fragment_settings_challenge_question = 2131034263;
			
			// aapt resource value: 0x7f050098
			public const int fragment_settings_list = 2131034264;
			
			// aapt resource value: 0x7f050099
			public const int fragment_transfer_from = 2131034265;
			
			// aapt resource value: 0x7f05009a
			public const int fragment_transfer_landing = 2131034266;
			
			// aapt resource value: 0x7f05009b
			public const int fragment_transfer_to = 2131034267;
			
			// aapt resource value: 0x7f05009c
			public const int fragment_transfer_to_member = 2131034268;
			
			// aapt resource value: 0x7f05009d
			public const int fragment_travel_notification_date_selection = 2131034269;
			
			// aapt resource value: 0x7f05009e
			public const int fragment_warning = 2131034270;
			
			// aapt resource value: 0x7f05009f
			public const int icon_message_center = 2131034271;
			
			// aapt resource value: 0x7f0500a0
			public const int include_address = 2131034272;
			
			// aapt resource value: 0x7f0500a1
			public const int include_dashboard_landing = 2131034273;
			
			// aapt resource value: 0x7f0500a2
			public const int include_form_footer = 2131034274;
			
			// aapt resource value: 0x7f0500a3
			public const int include_form_header = 2131034275;
			
			// aapt resource value: 0x7f0500a4
			public const int include_no_transactions = 2131034276;
			
			// aapt resource value: 0x7f0500a5
			public const int include_payee_address = 2131034277;
			
			// aapt resource value: 0x7f0500a6
			public const int include_progress = 2131034278;
			
			// aapt resource value: 0x7f0500a7
			public const int include_right_chevron = 2131034279;
			
			// aapt resource value: 0x7f0500a8
			public const int include_search_field_help = 2131034280;
			
			// aapt resource value: 0x7f0500a9
			public const int include_submit_inquiry_button = 2131034281;
			
			// aapt resource value: 0x7f0500aa
			public const int include_toolbar_primary = 2131034282;
			
			// aapt resource value: 0x7f0500ab
			public const int include_toolbar_transparent = 2131034283;
			
			// aapt resource value: 0x7f0500ac
			public const int include_toolbar_with_custom_font_title = 2131034284;
			
			// aapt resource value: 0x7f0500ad
			public const int include_update_filter_button = 2131034285;
			
			// aapt resource value: 0x7f0500ae
			public const int include_workflow_field_entry = 2131034286;
			
			// aapt resource value: 0x7f0500af
			public const int item_account_detail_content = 2131034287;
			
			// aapt resource value: 0x7f0500b0
			public const int item_account_detail_image = 2131034288;
			
			// aapt resource value: 0x7f0500b1
			public const int item_account_detail_info = 2131034289;
			
			// aapt resource value: 0x7f0500b2
			public const int item_account_detail_micr = 2131034290;
			
			// aapt resource value: 0x7f0500b3
			public const int item_account_list_account = 2131034291;
			
			// aapt resource value: 0x7f0500b4
			public const int item_account_list_header = 2131034292;
			
			// aapt resource value: 0x7f0500b5
			public const int item_account_list_loading = 2131034293;
			
			// aapt resource value: 0x7f0500b6
			public const int item_account_list_swipeable = 2131034294;
			
			// aapt resource value: 0x7f0500b7
			public const int item_add_funds_account = 2131034295;
			
			// aapt resource value: 0x7f0500b8
			public const int item_atm_location = 2131034296;
			
			// aapt resource value: 0x7f0500b9
			public const int item_balance_preview = 2131034297;
			
			// aapt resource value: 0x7f0500ba
			public const int item_bill_pay_history_content = 2131034298;
			
			// aapt resource value: 0x7f0500bb
			public const int item_bill_pay_history_payee_content = 2131034299;
			
			// aapt resource value: 0x7f0500bc
			public const int item_bill_pay_landing = 2131034300;
			
			// aapt resource value: 0x7f0500bd
			public const int item_bill_pay_manage_payees = 2131034301;
			
			// aapt resource value: 0x7f0500be
			public const int item_bp_atm_location = 2131034302;
			
			// aapt resource value: 0x7f0500bf
			public const int item_bp_atm_service = 2131034303;
			
			// aapt resource value: 0x7f0500c0
			public const int item_card_image = 2131034304;
			
			// aapt resource value: 0x7f0500c1
			public const int item_card_management_name_value = 2131034305;
			
			// aapt resource value: 0x7f0500c2
			public const int item_challenge_question = 2131034306;
			
			// aapt resource value: 0x7f0500c3
			public const int item_challenge_question_settings = 2131034307;
			
			// aapt resource value: 0x7f0500c4
			public const int item_check_image = 2131034308;
			
			// aapt resource value: 0x7f0500c5
			public const int item_check_image_no_chevron = 2131034309;
			
			// aapt resource value: 0x7f0500c6
			public const int item_choose_card = 2131034310;
			
			// aapt resource value: 0x7f0500c7
			public const int item_choose_delivery = 2131034311;
			
			// aapt resource value: 0x7f0500c8
			public const int item_choose_member = 2131034312;
			
			// aapt resource value: 0x7f0500c9
			public const int item_contact_info = 2131034313;
			
			// aapt resource value: 0x7f0500ca
			public const int item_deposit_history = 2131034314;
			
			// aapt resource value: 0x7f0500cb
			public const int item_deposit_history_pending = 2131034315;
			
			// aapt resource value: 0x7f0500cc
			public const int item_deposit_landing = 2131034316;
			
			// aapt resource value: 0x7f0500cd
			public const int item_deposit_to = 2131034317;
			
			// aapt resource value: 0x7f0500ce
			public const int item_filter_transactions = 2131034318;
			
			// aapt resource value: 0x7f0500cf
			public const int item_form_header = 2131034319;
			
			// aapt resource value: 0x7f0500d0
			public const int item_history_detail_item = 2131034320;
			
			// aapt resource value: 0x7f0500d1
			public const int item_list_help = 2131034321;
			
			// aapt resource value: 0x7f0500d2
			public const int item_location = 2131034322;
			
			// aapt resource value: 0x7f0500d3
			public const int item_message_left = 2131034323;
			
			// aapt resource value: 0x7f0500d4
			public const int item_message_right = 2131034324;
			
			// aapt resource value: 0x7f0500d5
			public const int item_month = 2131034325;
			
			// aapt resource value: 0x7f0500d6
			public const int item_my_cards_travel_notification = 2131034326;
			
			// aapt resource value: 0x7f0500d7
			public const int item_option = 2131034327;
			
			// aapt resource value: 0x7f0500d8
			public const int item_other_shipping_option = 2131034328;
			
			// aapt resource value: 0x7f0500d9
			public const int item_pay_from_account = 2131034329;
			
			// aapt resource value: 0x7f0500da
			public const int item_pay_to_payee = 2131034330;
			
			// aapt resource value: 0x7f0500db
			public const int item_payment_history = 2131034331;
			
			// aapt resource value: 0x7f0500dc
			public const int item_payment_row = 2131034332;
			
			// aapt resource value: 0x7f0500dd
			public const int item_replace_card_section = 2131034333;
			
			// aapt resource value: 0x7f0500de
			public const int item_report_fraud = 2131034334;
			
			// aapt resource value: 0x7f0500df
			public const int item_review_bill_pay_date = 2131034335;
			
			// aapt resource value: 0x7f0500e0
			public const int item_review_bill_pay_memo = 2131034336;
			
			// aapt resource value: 0x7f0500e1
			public const int item_review_card_image = 2131034337;
			
			// aapt resource value: 0x7f0500e2
			public const int item_review_deposit_amount_to = 2131034338;
			
			// aapt resource value: 0x7f0500e3
			public const int item_review_multiline = 2131034339;
			
			// aapt resource value: 0x7f0500e4
			public const int item_review_name_value = 2131034340;
			
			// aapt resource value: 0x7f0500e5
			public const int item_review_replace_card_footer = 2131034341;
			
			// aapt resource value: 0x7f0500e6
			public const int item_review_transfer_amount = 2131034342;
			
			// aapt resource value: 0x7f0500e7
			public const int item_review_transfer_apply_to_year = 2131034343;
			
			// aapt resource value: 0x7f0500e8
			public const int item_review_transfer_date = 2131034344;
			
			// aapt resource value: 0x7f0500e9
			public const int item_review_transfer_date_manage = 2131034345;
			
			// aapt resource value: 0x7f0500ea
			public const int item_review_transfer_from_to = 2131034346;
			
			// aapt resource value: 0x7f0500eb
			public const int item_review_transfer_memo = 2131034347;
			
			// aapt resource value: 0x7f0500ec
			public const int item_review_travel_date = 2131034348;
			
			// aapt resource value: 0x7f0500ed
			public const int item_review_travel_notifications_comments = 2131034349;
			
			// aapt resource value: 0x7f0500ee
			public const int item_review_travel_notifications_name_value = 2131034350;
			
			// aapt resource value: 0x7f0500ef
			public const int item_scheduled_transfer_row = 2131034351;
			
			// aapt resource value: 0x7f0500f0
			public const int item_scheduled_transfer_section = 2131034352;
			
			// aapt resource value: 0x7f0500f1
			public const int item_section_header = 2131034353;
			
			// aapt resource value: 0x7f0500f2
			public const int item_section_header_card = 2131034354;
			
			// aapt resource value: 0x7f0500f3
			public const int item_section_header_transfer_accounts = 2131034355;
			
			// aapt resource value: 0x7f0500f4
			public const int item_section_settings_personal_info = 2131034356;
			
			// aapt resource value: 0x7f0500f5
			public const int item_settings_footer = 2131034357;
			
			// aapt resource value: 0x7f0500f6
			public const int item_settings_name_value = 2131034358;
			
			// aapt resource value: 0x7f0500f7
			public const int item_settings_travel_notifications = 2131034359;
			
			// aapt resource value: 0x7f0500f8
			public const int item_state_country = 2131034360;
			
			// aapt resource value: 0x7f0500f9
			public const int item_swipeable = 2131034361;
			
			// aapt resource value: 0x7f0500fa
			public const int item_switch = 2131034362;
			
			// aapt resource value: 0x7f0500fb
			public const int item_thread_list = 2131034363;
			
			// aapt resource value: 0x7f0500fc
			public const int item_transfer_account = 2131034364;
			
			// aapt resource value: 0x7f0500fd
			public const int item_transfer_disclaimer = 2131034365;
			
			// aapt resource value: 0x7f0500fe
			public const int item_transfer_from = 2131034366;
			
			// aapt resource value: 0x7f0500ff
			public const int item_transfer_history_content = 2131034367;
			
			// aapt resource value: 0x7f050100
			public const int item_transfer_landing_accounts = 2131034368;
			
			// aapt resource value: 0x7f050101
			public const int item_transfer_landing_history = 2131034369;
			
			// aapt resource value: 0x7f050102
			public const int item_transfer_landing_transfers = 2131034370;
			
			// aapt resource value: 0x7f050103
			public const int item_transfer_to = 2131034371;
			
			// aapt resource value: 0x7f050104
			public const int item_transfer_to_member = 2131034372;
			
			// aapt resource value: 0x7f050105
			public const int left_bubble = 2131034373;
			
			// aapt resource value: 0x7f050106
			public const int map_info_window = 2131034374;
			
			// aapt resource value: 0x7f050107
			public const int mtrl_layout_snackbar = 2131034375;
			
			// aapt resource value: 0x7f050108
			public const int mtrl_layout_snackbar_include = 2131034376;
			
			// aapt resource value: 0x7f050109
			public const int no_messages = 2131034377;
			
			// aapt resource value: 0x7f05010a
			public const int notification_action = 2131034378;
			
			// aapt resource value: 0x7f05010b
			public const int notification_action_tombstone = 2131034379;
			
			// aapt resource value: 0x7f05010c
			public const int notification_media_action = 2131034380;
			
			// aapt resource value: 0x7f05010d
			public const int notification_media_cancel_action = 2131034381;
			
			// aapt resource value: 0x7f05010e
			public const int notification_template_big_media = 2131034382;
			
			// aapt resource value: 0x7f05010f
			public const int notification_template_big_media_custom = 2131034383;
			
			// aapt resource value: 0x7f050110
			public const int notification_template_big_media_narrow = 2131034384;
			
			// aapt resource value: 0x7f050111
			public const int notification_template_big_media_narrow_custom = 2131034385;
			
			// aapt resource value: 0x7f050112
			public const int notification_template_custom_big = 2131034386;
			
			// aapt resource value: 0x7f050113
			public const int notification_template_icon_group = 2131034387;
			
			// aapt resource value: 0x7f050114
			public const int notification_template_lines_media = 2131034388;
			
			// aapt resource value: 0x7f050115
			public const int notification_template_media = 2131034389;
			
			// aapt resource value: 0x7f050116
			public const int notification_template_media_custom = 2131034390;
			
			// aapt resource value: 0x7f050117
			public const int notification_template_part_chronometer = 2131034391;
			
			// aapt resource value: 0x7f050118
			public const int notification_template_part_time = 2131034392;
			
			// aapt resource value: 0x7f050119
			public const int right_bubble = 2131034393;
			
			// aapt resource value: 0x7f05011a
			public const int select_dialog_item_material = 2131034394;
			
			// aapt resource value: 0x7f05011b
			public const int select_dialog_multichoice_material = 2131034395;
			
			// aapt resource value: 0x7f05011c
			public const int select_dialog_singlechoice_material = 2131034396;
			
			// aapt resource value: 0x7f05011d
			public const int session_timed_out = 2131034397;
			
			// aapt resource value: 0x7f05011e
			public const int sign_off_btn = 2131034398;
			
			// aapt resource value: 0x7f05011f
			public const int support_simple_spinner_dropdown_item = 2131034399;
			
			// aapt resource value: 0x7f050120
			public const int view_pin = 2131034400;
			
			// aapt resource value: 0x7f050121
			public const int view_pin_entry = 2131034401;
			
			// aapt resource value: 0x7f050122
			public const int yield_form = 2131034402;
			
			// aapt resource value: 0x7f050123
			public const int yield_workflow_review = 2131034403;
			
			// aapt resource value: 0x7f050124
			public const int yield_workflow_review_new_card = 2131034404;
			
			static Layout() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Layout() {
			}
		}
		
		public partial class Menu {
			
			// aapt resource value: 0x7f110000
			public const int menu_dashboard = 2131820544;
			
			// aapt resource value: 0x7f110001
			public const int menu_dashboard_bottom_nav = 2131820545;
			
			// aapt resource value: 0x7f110002
			public const int menu_help = 2131820546;
			
			static Menu() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Menu() {
			}
		}
		
		public partial class Mipmap {
			
			// aapt resource value: 0x7f030000
			public const int ic_launcher = 2130903040;
			
			// aapt resource value: 0x7f030001
			public const int ic_launcher_round = 2130903041;
			
			static Mipmap() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Mipmap() {
			}
		}
	}
}
#pragma warning restore 1591
