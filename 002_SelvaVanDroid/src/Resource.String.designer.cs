#pragma warning disable 1591

namespace SelvaVan.Droid {
	
	
	/// <summary>
	///  Class that contains all Resource Identifiers generated for this app.
	/// </summary>
	public partial class Resource {
		
		public partial class String {
			
			public const int @_ = 2131427950;
			
			public const int _0___1_ = 2131427644;
			
			public const int _0__atms_near_you = 2131427992;
			
			public const int _0__business_days = 2131427646;
			
			public const int _0__transferring__1_ = 2131427592;
			
			public const int _0__transferring_on__1_ = 2131427591;
			
			public const int _0__will_allow_you_to_sign_in_quickly_and_securely_ = 2131427971;
			
			public const int a_6_digit_pin_will_allow_you_to_sign_in_quickly_and_securely_ = 2131428008;
			
			public const int a_6_digit_pin_will_allow_you_to_sign_in_quickly_if__0__fails_ = 2131428007;
			
			public const int a_maximum_of__50_000_00_can_be_deposited_per_day_ = 2131427428;
			
			public const int a_text_message_with_your_6_digit_authentication_code_was_sent_to_______________enter_it_below_to_continue_to_your_accounts_ = 2131428021;
			
			public const int abc_action_bar_home_description = 2131427345;
			
			public const int abc_action_bar_up_description = 2131427346;
			
			public const int abc_action_menu_overflow_description = 2131427347;
			
			public const int abc_action_mode_done = 2131427348;
			
			public const int abc_activity_chooser_view_see_all = 2131427349;
			
			public const int abc_activitychooserview_choose_application = 2131427350;
			
			public const int abc_capital_off = 2131427351;
			
			public const int abc_capital_on = 2131427352;
			
			public const int abc_font_family_body_1_material = 2131427373;
			
			public const int abc_font_family_body_2_material = 2131427374;
			
			public const int abc_font_family_button_material = 2131427375;
			
			public const int abc_font_family_caption_material = 2131427376;
			
			public const int abc_font_family_display_1_material = 2131427377;
			
			public const int abc_font_family_display_2_material = 2131427378;
			
			public const int abc_font_family_display_3_material = 2131427379;
			
			public const int abc_font_family_display_4_material = 2131427380;
			
			public const int abc_font_family_headline_material = 2131427381;
			
			public const int abc_font_family_menu_material = 2131427382;
			
			public const int abc_font_family_subhead_material = 2131427383;
			
			public const int abc_font_family_title_material = 2131427384;
			
			public const int abc_menu_alt_shortcut_label = 2131427353;
			
			public const int abc_menu_ctrl_shortcut_label = 2131427354;
			
			public const int abc_menu_delete_shortcut_label = 2131427355;
			
			public const int abc_menu_enter_shortcut_label = 2131427356;
			
			public const int abc_menu_function_shortcut_label = 2131427357;
			
			public const int abc_menu_meta_shortcut_label = 2131427358;
			
			public const int abc_menu_shift_shortcut_label = 2131427359;
			
			public const int abc_menu_space_shortcut_label = 2131427360;
			
			public const int abc_menu_sym_shortcut_label = 2131427361;
			
			public const int abc_prepend_shortcut_label = 2131427362;
			
			public const int abc_search_hint = 2131427363;
			
			public const int abc_searchview_description_clear = 2131427364;
			
			public const int abc_searchview_description_query = 2131427365;
			
			public const int abc_searchview_description_search = 2131427366;
			
			public const int abc_searchview_description_submit = 2131427367;
			
			public const int abc_searchview_description_voice = 2131427368;
			
			public const int abc_shareactionprovider_share_with = 2131427369;
			
			public const int abc_shareactionprovider_share_with_application = 2131427370;
			
			public const int abc_toolbar_collapse_description = 2131427371;
			
			public const int accessibility = 2131427792;
			
			public const int account = 2131427721;
			
			public const int account_agreement___disclosure = 2131427727;
			
			public const int account_closed = 2131428018;
			
			public const int account_info = 2131427812;
			
			public const int account_name = 2131428026;
			
			public const int account_nickname = 2131427597;
			
			public const int account_number = 2131427534;
			
			public const int account_numbers_are_the_second_set_of_numbers_on_your_check_ = 2131427560;
			
			public const int account_type = 2131427529;
			
			public const int accounts = 2131427798;
			
			public const int activate_a_card = 2131427610;
			
			public const int activate_card = 2131427704;
			
			public const int activate_my_card = 2131427708;
			
			public const int add_a_payee = 2131427864;
			
			public const int add_an_external_bank_account_or_an_aldevo_member_to_quickly_transfer_funds_ = 2131427477;
			
			public const int add_funds_to_savings = 2131427617;
			
			public const int add_or_manage_payees = 2131427862;
			
			public const int add_payee = 2131427887;
			
			public const int add_transfer_account = 2131427476;
			
			public const int add_transfer_account_prompt = 2131428148;
			
			public const int address = 2131427745;
			
			public const int address_1 = 2131427752;
			
			public const int address_2 = 2131427755;
			
			public const int address_change = 2131427639;
			
			public const int addresses = 2131427769;
			
			public const int aldevo_address___phone_number = 2131428077;
			
			public const int aldevo_member = 2131427554;
			
			public const int aldevo_members = 2131427484;
			
			public const int allow_camera_access = 2131427439;
			
			public const int allowable_contribution_this_year = 2131428108;
			
			public const int alternate_address = 2131427773;
			
			public const int alternate_email = 2131427775;
			
			public const int alternate_mobile__ = 2131427777;
			
			public const int amount = 2131427911;
			
			public const int amount_of_payments = 2131427902;
			
			public const int amount_range = 2131427401;
			
			public const int amount_to_deposit = 2131427426;
			
			public const int amount_to_pay = 2131427848;
			
			public const int amount_to_transfer = 2131427504;
			
			public const int an_unexpected_error_occurred__please_try_again_ = 2131428118;
			
			public const int app___login_settings = 2131427598;
			
			public const int app_name = 2131428120;
			
			public const int app_pin = 2131428138;
			
			public const int appbar_scrolling_view_behavior = 2131427385;
			
			public const int apply_to_year = 2131427500;
			
			public const int apr = 2131427804;
			
			public const int are_you_enjoying_the_aldevo_app_or_do_you_have_feedback_to_help_us_make_it_better_ = 2131427924;
			
			public const int are_you_sure_you_want_to_report_your_card_lost_or_stolen__if_you_continue_with_this_report__all_credit_cards_associated_with_this_card_number_will_be_permanently_deactivated_ = 2131427678;
			
			public const int are_you_sure_you_want_to_report_your_card_lost_or_stolen__if_you_continue_with_this_report__your_card_will_be_permanently_deactivated_ = 2131427677;
			
			public const int arrives_in__0__business_days = 2131427662;
			
			public const int at = 2131427459;
			
			public const int atm_card = 2131427693;
			
			public const int atm_card_disclaimer = 2131427725;
			
			public const int atm_details = 2131427956;
			
			public const int atm_finder_query_hint = 2131428187;
			
			public const int authentication_code = 2131428020;
			
			public const int authorization_rejected = 2131427975;
			
			public const int authorized_signers = 2131428109;
			
			public const int auto_payment_category = 2131428081;
			
			public const int available = 2131427826;
			
			public const int available_ = 2131427830;
			
			public const int available_balance = 2131428027;
			
			public const int available_balance_ = 2131427829;
			
			public const int available_cash_back = 2131428090;
			
			public const int back = 2131427615;
			
			public const int back_of_check = 2131427435;
			
			public const int balance = 2131427822;
			
			public const int balance_ = 2131427831;
			
			public const int balance__loading___ = 2131427827;
			
			public const int balance_preview = 2131427979;
			
			public const int balance_preview_provides_a_quick_view_of_your_account_balances_before_logging_in_ = 2131427984;
			
			public const int bank_account_number = 2131427558;
			
			public const int bank_routing_number = 2131427524;
			
			public const int become_a_member = 2131427989;
			
			public const int begin_a_transfer = 2131427475;
			
			public const int begin_deposit = 2131427413;
			
			public const int begin_scheduling_payments_once_the_payee_is_added = 2131427897;
			
			public const int begin_transfer = 2131428149;
			
			public const int begin_transfer_prompt = 2131428150;
			
			public const int beneficiaries = 2131428092;
			
			public const int bill_pay_history = 2131427852;
			
			public const int bill_pay_is_not_available__please_try_again_later_ = 2131427859;
			
			public const int body = 2131427464;
			
			public const int borrower_name_s_ = 2131428044;
			
			public const int bottom_sheet_behavior = 2131427386;
			
			public const int btm_nav_accounts = 2131428193;
			
			public const int btm_nav_bills = 2131428194;
			
			public const int btm_nav_deposit = 2131428195;
			
			public const int btm_nav_more = 2131428197;
			
			public const int btm_nav_transfer = 2131428196;
			
			public const int budget___goals = 2131427817;
			
			public const int budget_and_goals = 2131427820;
			
			public const int call_member_services = 2131427409;
			
			public const int call_now = 2131427628;
			
			public const int camera_access = 2131427415;
			
			public const int cancel = 2131427944;
			
			public const int cancel_deposit = 2131427438;
			
			public const int cannot_connect_to_the_internet__check_your_internet_connection__amounts_displayed_may_not_be_up_to_date_ = 2131427933;
			
			public const int caption_friday = 2131428185;
			
			public const int caption_monday = 2131428181;
			
			public const int caption_saturday = 2131428186;
			
			public const int caption_sunday = 2131428180;
			
			public const int caption_thursday = 2131428184;
			
			public const int caption_tuesday = 2131428182;
			
			public const int caption_wednesday = 2131428183;
			
			public const int capture_back_of_check = 2131427419;
			
			public const int capture_front_of_check = 2131427417;
			
			public const int card = 2131427743;
			
			public const int card_image = 2131427722;
			
			public const int card_management = 2131427604;
			
			public const int card_number = 2131427706;
			
			public const int cardholder_name = 2131427742;
			
			public const int cash_advance_amount_available = 2131428085;
			
			public const int cash_advance_apr = 2131427805;
			
			public const int cash_advance_balance = 2131428084;
			
			public const int cash_back_expiration_date = 2131428091;
			
			public const int center_the_back_of_the_check_between_the_guides = 2131427422;
			
			public const int center_the_front_of_the_check_between_the_guides = 2131427421;
			
			public const int character_counter_content_description = 2131427387;
			
			public const int character_counter_pattern = 2131427388;
			
			public const int character_left = 2131427574;
			
			public const int character_remaining = 2131427444;
			
			public const int characters_left = 2131427573;
			
			public const int characters_remaining = 2131427443;
			
			public const int check_number_range = 2131427471;
			
			public const int check_your_trip_details_before_submitting_them_to_us_ = 2131427682;
			
			public const int checking = 2131427530;
			
			public const int choose_account = 2131427731;
			
			public const int choose_card = 2131427664;
			
			public const int choose_card_image = 2131427723;
			
			public const int choose_country = 2131427631;
			
			public const int choose_dates = 2131427698;
			
			public const int choose_delivery_option = 2131427668;
			
			public const int choose_location = 2131427655;
			
			public const int choose_member = 2131427729;
			
			public const int choose_reason = 2131427658;
			
			public const int choose_state = 2131427613;
			
			public const int city = 2131427756;
			
			public const int clear_all_filters = 2131427402;
			
			public const int close = 2131427948;
			
			public const int closed = 2131428017;
			
			public const int closed_on = 2131428019;
			
			public const int co_borrower_name = 2131428045;
			
			public const int comment_s_ = 2131427690;
			
			public const int comments = 2131427694;
			
			public const int common_google_play_services_enable_button = 2131427329;
			
			public const int common_google_play_services_enable_text = 2131427330;
			
			public const int common_google_play_services_enable_title = 2131427331;
			
			public const int common_google_play_services_install_button = 2131427332;
			
			public const int common_google_play_services_install_text = 2131427333;
			
			public const int common_google_play_services_install_title = 2131427334;
			
			public const int common_google_play_services_notification_ticker = 2131427335;
			
			public const int common_google_play_services_unknown_issue = 2131427328;
			
			public const int common_google_play_services_unsupported_text = 2131427336;
			
			public const int common_google_play_services_update_button = 2131427337;
			
			public const int common_google_play_services_update_text = 2131427338;
			
			public const int common_google_play_services_update_title = 2131427339;
			
			public const int common_google_play_services_updating_text = 2131427340;
			
			public const int common_google_play_services_wear_update_text = 2131427341;
			
			public const int common_open_on_phone = 2131427342;
			
			public const int common_signin_button_text = 2131427343;
			
			public const int common_signin_button_text_long = 2131427344;
			
			public const int compose_message_affinity = 2131428147;
			
			public const int confirm_account = 2131427539;
			
			public const int confirm_bank_account = 2131427548;
			
			public const int confirm_deletion = 2131427945;
			
			public const int confirm_deposit = 2131427545;
			
			public const int confirm_login_pin = 2131428001;
			
			public const int confirm_new_pin = 2131427784;
			
			public const int confirm_pin_prompt = 2131428126;
			
			public const int contact_aldevo_support_with_questions_or_concerns__a_representative_will_respond_within_1_to_2_business_days_ = 2131427462;
			
			public const int contact_info = 2131428039;
			
			public const int content_description_login_btn = 2131428191;
			
			public const int content_description_password = 2131428190;
			
			public const int content_description_username = 2131428189;
			
			public const int contributions_made_for_prior_year = 2131428107;
			
			public const int contributions_year_to_date = 2131428106;
			
			public const int could_not_contact_server__please_try_again_later_ = 2131428003;
			
			public const int could_not_contact_the_server__please_try_again_later_ = 2131427972;
			
			public const int country = 2131427651;
			
			public const int courtesy_pay_month_to_date = 2131428099;
			
			public const int courtesy_year_to_date = 2131428100;
			
			public const int create_a_new_6_digit_pin_ = 2131427750;
			
			public const int create_login_pin = 2131428127;
			
			public const int create_new_pin = 2131427749;
			
			public const int create_pin = 2131428005;
			
			public const int create_pin_prompt = 2131428128;
			
			public const int credit_card = 2131427686;
			
			public const int credit_limit = 2131428032;
			
			public const int credit_limit_expiration_date = 2131428041;
			
			public const int current_annual_percentage_yield = 2131428101;
			
			public const int current_balance = 2131427824;
			
			public const int current_impound_account_balance = 2131428054;
			
			public const int current_interest_rate = 2131428097;
			
			public const int current_late_charges = 2131428056;
			
			public const int current_pin = 2131427747;
			
			public const int current_principal_balance = 2131428053;
			
			public const int currently_offline = 2131427932;
			
			public const int dashboard = 2131427406;
			
			public const int date = 2131428172;
			
			public const int date__ = 2131427800;
			
			public const int date_of_auto_transfer = 2131428083;
			
			public const int date_opened = 2131428030;
			
			public const int debit_card = 2131427685;
			
			public const int delete = 2131427582;
			
			public const int delete_account = 2131427538;
			
			public const int delete_transfer_failed = 2131427584;
			
			public const int depart_ = 2131427687;
			
			public const int deposit = 2131427408;
			
			public const int deposit_check = 2131427425;
			
			public const int deposit_history = 2131427414;
			
			public const int deposit_taking = 2131428188;
			
			public const int deposit_to = 2131427436;
			
			public const int deposits_under_review = 2131427442;
			
			public const int deposits_will_generally_take_3_7_business_days_to_clear_ = 2131427431;
			
			public const int destination_s_ = 2131427689;
			
			public const int device_error = 2131427786;
			
			public const int different_question = 2131427978;
			
			public const int disclaimer = 2131427964;
			
			public const int disposition_at_maturity = 2131428112;
			
			public const int do_not_enter_the_country_code_related_to_the_payee_s_phone_number = 2131427882;
			
			public const int do_you_believe_there_may_have_been_fraudulent_transactions_on_your_account_ = 2131427667;
			
			public const int do_you_want_to_delete__0__ = 2131427946;
			
			public const int draw_period_countdown = 2131428040;
			
			public const int due_date_ = 2131427828;
			
			public const int due_date__ = 2131427825;
			
			public const int edit_account_number = 2131427872;
			
			public const int edit_address = 2131427867;
			
			public const int edit_filters = 2131427571;
			
			public const int edit_name = 2131427885;
			
			public const int edit_name_on_account = 2131427870;
			
			public const int edit_nickname = 2131427813;
			
			public const int edit_phone_number = 2131427880;
			
			public const int email = 2131427764;
			
			public const int email_addresses = 2131427770;
			
			public const int enable = 2131427969;
			
			public const int enable__0__ = 2131427970;
			
			public const int enable_balance_preview = 2131427982;
			
			public const int enable_balance_preview_ = 2131427983;
			
			public const int enable_fingerprint = 2131428129;
			
			public const int enable_pin = 2131428004;
			
			public const int enable_pin_ = 2131428006;
			
			public const int ending_in = 2131427684;
			
			public const int enjoying_our_app_ = 2131427923;
			
			public const int enroll = 2131427860;
			
			public const int enter_a_comment_to_remember_why_the_travel_took_place_ = 2131427696;
			
			public const int enter_a_memo_to_remember_why_the_payment_took_place_ = 2131427900;
			
			public const int enter_a_memo_to_remember_why_the_transfer_took_place_ = 2131427507;
			
			public const int enter_any_question_or_concern_related_to_the_transaction_ = 2131427795;
			
			public const int enter_any_question_or_concern_related_to_the_transaction__responses_for_inquiries_will_be_delivered_with_1_2_business_days = 2131427577;
			
			public const int enter_destination_s_ = 2131427699;
			
			public const int enter_nickname = 2131428170;
			
			public const int enter_payee_nickname = 2131427888;
			
			public const int enter_state_abbreviation__e_g__il_ = 2131427753;
			
			public const int enter_the_account_holder_s_name_exactly_as_it_appears_on_the_bill_ = 2131427892;
			
			public const int enter_the_account_number = 2131427559;
			
			public const int enter_the_account_number_exactly_how_it_appears_on_the_bill_ = 2131427894;
			
			public const int enter_the_amount_of_the_deposit_to_the_external_bank_account_ = 2131427546;
			
			public const int enter_the_amount_to_be_transferred_ = 2131427505;
			
			public const int enter_the_last_4_digits_of_your_card_number_ = 2131427707;
			
			public const int enter_the_last_name_of_the_aldevo_member_to_transfer_to_ = 2131427522;
			
			public const int enter_the_membership_account_number_of_the_account_to_be_transferred_to_ = 2131427527;
			
			public const int enter_the_name_of_the_payee_exactly_as_it_appears_on_the_bill_ = 2131427890;
			
			public const int enter_the_nickname_for_the_account_below_ = 2131427802;
			
			public const int enter_the_payee_phone_number_exactly_as_it_appears_on_the_bill_ = 2131427881;
			
			public const int enter_the_payee_s_address_exactly_as_it_appears_on_the_bill_ = 2131427869;
			
			public const int enter_the_routing_or_transit_number_ = 2131427525;
			
			public const int error = 2131427520;
			
			public const int error_call = 2131428124;
			
			public const int error_maps = 2131428125;
			
			public const int error_message = 2131428123;
			
			public const int error_title = 2131428122;
			
			public const int escrow_balance = 2131428076;
			
			public const int esign = 2131428011;
			
			public const int estimated_post_date__ = 2131427511;
			
			public const int expected_delivery = 2131427834;
			
			public const int expected_delivery_date = 2131427912;
			
			public const int expected_post = 2131427498;
			
			public const int expected_post_date__n = 2131427801;
			
			public const int expected_withdraw = 2131427516;
			
			public const int expected_withdrawal = 2131427497;
			
			public const int external_accounts = 2131427483;
			
			public const int external_transfer_history = 2131427480;
			
			public const int fab_transformation_scrim_behavior = 2131427389;
			
			public const int fab_transformation_sheet_behavior = 2131427390;
			
			public const int failed_to_connect_to_aldevo__check_your_internet_connection_and_try_again_ = 2131428117;
			
			public const int feature_not_available = 2131427936;
			
			public const int fee_schedule = 2131427728;
			
			public const int filter_by_the_last___ = 2131427400;
			
			public const int filters = 2131427570;
			
			public const int find_an_atm_near_you = 2131428000;
			
			public const int find_atm = 2131427958;
			
			public const int fingerprint_description = 2131428133;
			
			public const int fingerprint_error = 2131428137;
			
			public const int fingerprint_error__please_log_in_with_username_and_password_ = 2131427991;
			
			public const int fingerprint_hint = 2131428134;
			
			public const int fingerprint_not_recognized = 2131428136;
			
			public const int fingerprint_recognized = 2131428135;
			
			public const int first_payment_due_date = 2131428069;
			
			public const int flip_the_check_over_and_be_sure_to_sign_the_back_of_the_check_ = 2131427420;
			
			public const int for_security_purposes__enter_your_current_pin = 2131427748;
			
			public const int for_your_security__app_settings_reset_after__0__days_of_inactivity___please_login_to_setup_your_account_ = 2131427996;
			
			public const int free = 2131427643;
			
			public const int frequency = 2131427581;
			
			public const int from__0__to__1_ = 2131427590;
			
			public const int from_account = 2131427565;
			
			public const int from_lowercase = 2131428176;
			
			public const int from_uppercase = 2131428173;
			
			public const int front = 2131428143;
			
			public const int front_of_check = 2131427434;
			
			public const int funding_date = 2131428048;
			
			public const int get_a_new_card = 2131427611;
			
			public const int getting_session_details = 2131428015;
			
			public const int go_to_settings = 2131427934;
			
			public const int google_app_id = 2131428121;
			
			public const int got_it__thanks = 2131427703;
			
			public const int help = 2131427793;
			
			public const int help_center = 2131428013;
			
			public const int hide_bottom_view_on_scroll_behavior = 2131427391;
			
			public const int history = 2131427884;
			
			public const int home = 2131427778;
			
			public const int i_agree = 2131427676;
			
			public const int i_have_feedback = 2131427926;
			
			public const int i_like_the_app = 2131427925;
			
			public const int if_you_don_t_have_an_account_number__i_e___paying_your_landlord___enter_0 = 2131427895;
			
			public const int if_you_need_to_set_a_pin_for_your_new_card__please_call_us_now_ = 2131427711;
			
			public const int impound_payment = 2131428055;
			
			public const int in_which_country_was_your_card_lost_or_stolen_ = 2131427632;
			
			public const int in_which_state_was_your_card_lost_or_stolen_ = 2131427614;
			
			public const int inactive_for__0__days = 2131427995;
			
			public const int incorrect_answer = 2131427702;
			
			public const int input_the_amount_to_transfer_ = 2131427587;
			
			public const int input_the_amount_you_d_like_to_deposit_ = 2131427427;
			
			public const int input_the_amount_you_d_like_to_pay_ = 2131427849;
			
			public const int inquire = 2131427575;
			
			public const int inquire_about_transaction = 2131427794;
			
			public const int institution_name = 2131427533;
			
			public const int interest__ytd__ = 2131427809;
			
			public const int interest_previous_year_to_date = 2131428038;
			
			public const int interest_rate = 2131428036;
			
			public const int interest_received = 2131428075;
			
			public const int interest_type = 2131428051;
			
			public const int interest_year_to_date = 2131428037;
			
			public const int joint_accounts = 2131427487;
			
			public const int joint_owner = 2131428078;
			
			public const int joint_owners = 2131428029;
			
			public const int joint_with = 2131427797;
			
			public const int last_4_digits = 2131427709;
			
			public const int last_4_digits_of_ssn_tin = 2131427733;
			
			public const int last_interest_earned = 2131428094;
			
			public const int last_name = 2131427521;
			
			public const int last_payment_ = 2131427917;
			
			public const int last_payment_date = 2131428034;
			
			public const int last_payment_on__0_ = 2131427878;
			
			public const int last_statement_balance = 2131428080;
			
			public const int last_transaction_date = 2131428093;
			
			public const int last_year = 2131427501;
			
			public const int last_year_insurance = 2131428067;
			
			public const int last_year_interest = 2131428065;
			
			public const int last_year_principal = 2131428064;
			
			public const int last_year_taxes_paid = 2131428066;
			
			public const int learn_more = 2131427947;
			
			public const int legal = 2131427791;
			
			public const int let_aldevo_support_know_what_the_message_is_in_regards_to_ = 2131427468;
			
			public const int library_name = 2131427399;
			
			public const int list = 2131427960;
			
			public const int loading = 2131428142;
			
			public const int loading___ = 2131427808;
			
			public const int loan_amount = 2131428052;
			
			public const int loan_number = 2131428043;
			
			public const int loan_origination_date = 2131428068;
			
			public const int loan_term = 2131428049;
			
			public const int loan_type = 2131428047;
			
			public const int location = 2131427649;
			
			public const int log_in = 2131427981;
			
			public const int log_in_securely = 2131427993;
			
			public const int log_out = 2131427789;
			
			public const int log_out_ = 2131427937;
			
			public const int logging_out_will_erase_all__ninformation_from_this_device___ntap_log_out_to_continue_ = 2131427938;
			
			public const int login = 2131427988;
			
			public const int login_pin = 2131428131;
			
			public const int login_pin_prompt = 2131428132;
			
			public const int lost = 2131427641;
			
			public const int lost_or_stolen = 2131427735;
			
			public const int lost_or_stolen_card_ = 2131427931;
			
			public const int manage = 2131427883;
			
			public const int manage_account = 2131427528;
			
			public const int manage_external_account = 2131427595;
			
			public const int manage_member_account = 2131427543;
			
			public const int manage_payees = 2131427877;
			
			public const int manage_payment = 2131427832;
			
			public const int manage_payments = 2131427863;
			
			public const int manage_scheduled_payments = 2131427846;
			
			public const int manage_scheduled_transfers = 2131427479;
			
			public const int manage_transfer = 2131427578;
			
			public const int manage_transfers = 2131427579;
			
			public const int map = 2131427959;
			
			public const int maturity_alert = 2131428042;
			
			public const int maturity_date = 2131428070;
			
			public const int maybe_later = 2131427935;
			
			public const int member_name = 2131427537;
			
			public const int membership_account_number = 2131427526;
			
			public const int membership_number = 2131427762;
			
			public const int memo = 2131427494;
			
			public const int menu_item_help = 2131428151;
			
			public const int menu_item_message = 2131428152;
			
			public const int merchandise_apr = 2131428082;
			
			public const int message = 2131427446;
			
			public const int message_deleted = 2131427447;
			
			public const int message_subject = 2131427467;
			
			public const int message_topic = 2131427469;
			
			public const int mfa_header = 2131428192;
			
			public const int minimum_payment = 2131428079;
			
			public const int minimum_payment_due_ = 2131427823;
			
			public const int mobile_banking_is_currently_under_maintenance_and_unavailable__service_will_resume_shortly_ = 2131427967;
			
			public const int mobile_deposit = 2131427411;
			
			public const int mobile_number = 2131427776;
			
			public const int more = 2131427603;
			
			public const int mtrl_chip_close_icon_content_description = 2131427392;
			
			public const int my_info = 2131427768;
			
			public const int name = 2131427874;
			
			public const int name_on_account = 2131427875;
			
			public const int name_on_card = 2131427744;
			
			public const int nav_back = 2131428144;
			
			public const int nearby_atms = 2131427980;
			
			public const int need_a_pin_ = 2131427712;
			
			public const int new_card = 2131427714;
			
			public const int new_card_unavailable = 2131427622;
			
			public const int new_pin = 2131427751;
			
			public const int next = 2131427968;
			
			public const int next_payment_due = 2131428059;
			
			public const int next_payment_due_date = 2131428033;
			
			public const int next_send_date = 2131427842;
			
			public const int nickname = 2131427535;
			
			public const int nickname_updated = 2131427803;
			
			public const int no = 2131427654;
			
			public const int no__of_electronic_phone_transfer_made_month_to_date = 2131428104;
			
			public const int no__of_electronic_phone_transfer_remaining_month_to_date = 2131428105;
			
			public const int no__thanks = 2131427440;
			
			public const int no_available_transactions_from_the_past_90_days_ = 2131427629;
			
			public const int no_matching_atms_found_ = 2131427961;
			
			public const int no_messages = 2131427456;
			
			public const int no_new_card = 2131427624;
			
			public const int no_payments = 2131427844;
			
			public const int no_recent_payments = 2131427879;
			
			public const int no_scheduled_payments_found_ = 2131427845;
			
			public const int no_scheduled_transfers = 2131427588;
			
			public const int no_scheduled_transfers_found_ = 2131427589;
			
			public const int no_transactions = 2131427572;
			
			public const int no_transfer_accounts = 2131427481;
			
			public const int not_available = 2131427670;
			
			public const int not_now = 2131427627;
			
			public const int nsf_month_to_date = 2131428102;
			
			public const int nsf_year_to_date = 2131428103;
			
			public const int nyi = 2131427962;
			
			public const int ok = 2131427939;
			
			public const int once_the_account_is_added__two_deposits_will_be_made_in_one_business_week__confirm_the_deposit_amounts_to_begin_transferring_money_ = 2131427555;
			
			public const int open_in_maps = 2131427957;
			
			public const int optional = 2131427536;
			
			public const int or_lowercase = 2131428177;
			
			public const int or_uppercase = 2131428174;
			
			public const int original_balance = 2131428031;
			
			public const int original_deposit = 2131428111;
			
			public const int original_deposit_date = 2131428110;
			
			public const int original_loan_amount = 2131428071;
			
			public const int other_option_ = 2131427673;
			
			public const int other_shipping_options = 2131427620;
			
			public const int our_system_is_unable_to_complete_the_action_at_this_time_ = 2131428116;
			
			public const int our_systems_are_performing_scheduled_maintenance__please_try_again_later_ = 2131428115;
			
			public const int overdraft_sources = 2131428098;
			
			public const int overdrawn = 2131427814;
			
			public const int paid = 2131427847;
			
			public const int password = 2131428130;
			
			public const int password_toggle_content_description = 2131427393;
			
			public const int path_password_eye = 2131427394;
			
			public const int path_password_eye_mask_strike_through = 2131427395;
			
			public const int path_password_eye_mask_visible = 2131427396;
			
			public const int path_password_strike_through = 2131427397;
			
			public const int pay_a_bill = 2131427835;
			
			public const int pay_bill = 2131427901;
			
			public const int pay_bills = 2131427856;
			
			public const int pay_from = 2131427850;
			
			public const int pay_to = 2131427916;
			
			public const int pay_your_bills = 2131427857;
			
			public const int payee_address = 2131427893;
			
			public const int payee_deleted = 2131427876;
			
			public const int payee_name = 2131427889;
			
			public const int payee_phone_number = 2131427891;
			
			public const int payment = 2131427841;
			
			public const int payment_ = 2131427807;
			
			public const int payment_amount = 2131427855;
			
			public const int payment_date = 2131427836;
			
			public const int payment_deleted = 2131428025;
			
			public const int payment_frequency = 2131427914;
			
			public const int payment_id = 2131427854;
			
			public const int payment_info = 2131427838;
			
			public const int payment_updated = 2131427843;
			
			public const int payoff_amount = 2131428035;
			
			public const int pending = 2131427630;
			
			public const int permanently_deactivated_ = 2131427674;
			
			public const int phone_number = 2131427782;
			
			public const int phone_numbers = 2131427771;
			
			public const int pin_compromised = 2131427652;
			
			public const int pin_compromised_ = 2131427660;
			
			public const int please_enroll_for_bill_pay_to_continue_ = 2131427861;
			
			public const int please_enter_the_last_4_digits_of_your_social_security_number_or_taxpayer_identification_number_ = 2131427734;
			
			public const int please_indicate_whether_or_not_your_pin_was_compromised_ = 2131427661;
			
			public const int please_no_special_characters___________ = 2131428016;
			
			public const int please_no_special_chars = 2131428171;
			
			public const int please_wait = 2131427424;
			
			public const int points_available = 2131428086;
			
			public const int points_expiration_date = 2131428088;
			
			public const int points_to_expire = 2131428087;
			
			public const int possible_fraud_ = 2131427666;
			
			public const int post = 2131427496;
			
			public const int previous = 2131427726;
			
			public const int previous_year = 2131427518;
			
			public const int previous_year_interest_earned = 2131428096;
			
			public const int primary_account_holder = 2131428028;
			
			public const int primary_address = 2131427772;
			
			public const int primary_email = 2131427774;
			
			public const int principal___interest = 2131428072;
			
			public const int principal_received = 2131428074;
			
			public const int process_date = 2131427564;
			
			public const int profile = 2131427761;
			
			public const int property_address = 2131428046;
			
			public const int provide_additional_comments_here = 2131427576;
			
			public const int put_the_check_in_a_well_lit_area_and_center_within_the_guides_ = 2131427418;
			
			public const int quickly_transfer_funds_to_internal_and_external_accounts_or_other_members_ = 2131427474;
			
			public const int rate = 2131427806;
			
			public const int rate_aldevo = 2131427927;
			
			public const int re_enter_your_6_digit_login_pin_ = 2131428002;
			
			public const int re_enter_your_new_6_digit_pin_ = 2131427785;
			
			public const int read_messages = 2131427455;
			
			public const int reason = 2131427648;
			
			public const int received = 2131427921;
			
			public const int recurring_transfers = 2131427594;
			
			public const int refer_a_friend = 2131427821;
			
			public const int refer_friends___family = 2131427790;
			
			public const int remaining_term = 2131428050;
			
			public const int replace_a_card = 2131427607;
			
			public const int replace_card = 2131427616;
			
			public const int replace_my_card = 2131427740;
			
			public const int reply = 2131427445;
			
			public const int report_card_lost___stolen = 2131428089;
			
			public const int report_card_lost_or_stolen = 2131427606;
			
			public const int report_fraud = 2131427625;
			
			public const int report_lost_or_stolen = 2131427612;
			
			public const int report_lost_stolen_card = 2131427621;
			
			public const int report_this_card = 2131427636;
			
			public const int @required = 2131428141;
			
			public const int resend_code = 2131427985;
			
			public const int reset_password = 2131427974;
			
			public const int retry = 2131427965;
			
			public const int return_ = 2131427688;
			
			public const int review_account = 2131427552;
			
			public const int review_add_transfer_account = 2131427550;
			
			public const int review_deposit = 2131427429;
			
			public const int review_member_account = 2131427556;
			
			public const int review_notification = 2131427681;
			
			public const int review_payee = 2131427896;
			
			public const int review_payment = 2131427906;
			
			public const int review_payment_info = 2131427907;
			
			public const int review_report = 2131427634;
			
			public const int review_request = 2131427738;
			
			public const int review_the_account_information_ = 2131427544;
			
			public const int review_the_details_of_adding_a_transfer_account_here_as_you_continue_the_process_ = 2131427551;
			
			public const int review_the_payment_details_before_submitting_ = 2131427908;
			
			public const int review_the_transfer_details_before_submitting_ = 2131427490;
			
			public const int review_transfer = 2131427488;
			
			public const int review_transfer_account = 2131427540;
			
			public const int review_travel_notification = 2131427680;
			
			public const int review_your_deposit = 2131427430;
			
			public const int review_your_deposit_details_here_as_you_continue_through_the_deposit_ = 2131427432;
			
			public const int review_your_lost_or_stolen_report_before_submitting_ = 2131427635;
			
			public const int review_your_new_card_here_as_you_continue_through_the_process_ = 2131427718;
			
			public const int review_your_new_card_request_before_submitting_ = 2131427716;
			
			public const int review_your_replacement_card_here_as_you_continue_through_the_process_ = 2131427741;
			
			public const int review_your_replacement_card_request_before_submitting_ = 2131427739;
			
			public const int review_your_request = 2131427715;
			
			public const int review_your_transfer = 2131427489;
			
			public const int review_your_transfer_details_here_as_you_continue_through_the_transfer_ = 2131427491;
			
			public const int routing_number = 2131427532;
			
			public const int routing_numbers_are_the_first_9_digits_on_a_check_ = 2131427523;
			
			public const int savings = 2131427531;
			
			public const int savings__s01_ = 2131427672;
			
			public const int scheduled_maintenance = 2131427819;
			
			public const int scheduled_payment = 2131428073;
			
			public const int scheduled_transfers = 2131427593;
			
			public const int search = 2131428012;
			
			public const int search_menu_title = 2131427372;
			
			public const int search_payments = 2131427853;
			
			public const int search_transactions = 2131427810;
			
			public const int search_transfers = 2131427569;
			
			public const int secure_message = 2131427461;
			
			public const int secure_messaging = 2131427453;
			
			public const int security_question = 2131427977;
			
			public const int select_a_payment_account_below_ = 2131427851;
			
			public const int select_a_support_topic_below_to_discuss_ = 2131427470;
			
			public const int select_how_many_payments_will_take_place_before_ending_ = 2131427903;
			
			public const int select_how_often_the_payment_will_take_place_ = 2131427915;
			
			public const int select_the_account_to_deposit_to_ = 2131427437;
			
			public const int select_the_account_to_transfer_from_ = 2131427486;
			
			public const int select_the_account_to_transfer_to_ = 2131427519;
			
			public const int select_the_account_you_d_like_to_request_a_new_card_for__joint_owners_are_not_eligible_to_order_new_cards_ = 2131427732;
			
			public const int select_the_date_to_initiate_the_transfer_ = 2131427513;
			
			public const int select_the_date_to_initiate_the_transfer__nyou_have_reached_your_6_transfer_reg_d_limit_for_this_account__for__0____select_a_future_date_to_transfer_ = 2131427514;
			
			public const int select_the_member_account_type_below_ = 2131427510;
			
			public const int select_the_type_of_transfer_account_to_add_ = 2131427562;
			
			public const int select_the_year_you_would_like_to_apply_your_ira_funds_ = 2131427517;
			
			public const int select_when_to_begin_the_bill_payment_ = 2131427837;
			
			public const int select_whether_your_card_was_lost_or_stolen_ = 2131427659;
			
			public const int select_which_card_you_d_like_to_replace_ = 2131427737;
			
			public const int select_which_card_you_d_like_to_report_ = 2131427665;
			
			public const int select_which_image_you_want_on_your_card_ = 2131427724;
			
			public const int select_which_person_this_card_is_for_ = 2131427730;
			
			public const int select_your_shipping_preference_for_your_new_card__note_that_choosing_express_shipping_will_pull_funds_from_your_savings__s01__account_ = 2131427669;
			
			public const int selected_post_date = 2131428179;
			
			public const int send = 2131427463;
			
			public const int send_a_secure_message = 2131427452;
			
			public const int send_a_support_message = 2131428014;
			
			public const int send_and_expected_delivery = 2131427913;
			
			public const int send_code_to_my_email = 2131427986;
			
			public const int send_date = 2131427910;
			
			public const int send_secure_messages_to_aldevo_support__a_representative_will_respond_within_1_to_2_business_days_ = 2131427451;
			
			public const int send_your_aldevo_mail_communications_to_this_address_ = 2131427754;
			
			public const int sending = 2131427460;
			
			public const int sent = 2131427458;
			
			public const int session_timed_out = 2131427404;
			
			public const int set_travel_notifications = 2131427609;
			
			public const int set_up_a_one_time_or_recurring_bill_payment_ = 2131427858;
			
			public const int shipping = 2131427645;
			
			public const int show_total_deposit_balance_on_accounts = 2131427599;
			
			public const int sign_in = 2131428146;
			
			public const int sign_off = 2131427407;
			
			public const int signature_will_be_required_by_someone_over_the_age_of_18_upon_delivery_ = 2131427746;
			
			public const int signing_off_ = 2131427954;
			
			public const int signing_off_will_end_this_session_nand_keep_your_settings__ntap_sign_off_to_continue_ = 2131427955;
			
			public const int skip = 2131427949;
			
			public const int sorry__that_feature_is_not_yet_implemented_ = 2131427963;
			
			public const int sorry__your_account_doesn_t_qualify_for_a_new_card_at_this_time__however__you_can_continue_reporting_your_lost_or_stolen_card_ = 2131427623;
			
			public const int specific_amount = 2131427905;
			
			public const int standard_shipping = 2131427663;
			
			public const int state = 2131427650;
			
			public const int status = 2131427568;
			
			public const int status_bar_notification_info_overflow = 2131427398;
			
			public const int stolen = 2131427642;
			
			public const int subject = 2131427466;
			
			public const int submission_error = 2131427899;
			
			public const int submit = 2131427701;
			
			public const int submit_inquiry = 2131427563;
			
			public const int submit_new_card_request = 2131427717;
			
			public const int submit_secure_message = 2131427796;
			
			public const int submitting_this_report_will_deactivate_your_card_ = 2131427633;
			
			public const int success = 2131428140;
			
			public const int success_ = 2131427922;
			
			public const int system_maintenance = 2131427942;
			
			public const int tap_the_screen_to_take_a_photo = 2131427423;
			
			public const int tell_us_about_your_trip_so_we_can_help_ensure_your_cards_stay_active__n_nselect_the_cards_you_re_taking_ = 2131427692;
			
			public const int tell_us_the_countries_you_re_visiting__please_use_a_comma_to_separate_locations__n_example__italy__france_ = 2131427700;
			
			public const int template_selector_account_detail_info = 2131428154;
			
			public const int template_selector_account_list = 2131428153;
			
			public const int template_selector_add_funds = 2131428169;
			
			public const int template_selector_deposit_history = 2131428161;
			
			public const int template_selector_manage_deposit = 2131428166;
			
			public const int template_selector_manage_payment = 2131428160;
			
			public const int template_selector_manage_transfer = 2131428158;
			
			public const int template_selector_message = 2131428163;
			
			public const int template_selector_review_deposit = 2131428162;
			
			public const int template_selector_review_new_card = 2131428168;
			
			public const int template_selector_review_pay_bill = 2131428159;
			
			public const int template_selector_review_place_card = 2131428167;
			
			public const int template_selector_review_transfer = 2131428156;
			
			public const int template_selector_review_travel_notifications = 2131428157;
			
			public const int template_selector_settings = 2131428164;
			
			public const int template_selector_settings_card_management = 2131428165;
			
			public const int template_selector_transfer_landing = 2131428155;
			
			public const int the_account_has_been_confirmed_ = 2131427549;
			
			public const int the_account_is_waiting_to_be_confirmed__check_that_the_external_account_has_received_two_deposits__then_tap_confirm_account_below_ = 2131427541;
			
			public const int the_account_will_be_immediately_available_to_begin_transferring_funds_ = 2131427557;
			
			public const int the_deposit_amount_is_less_than__1_00 = 2131427547;
			
			public const int the_payee_has_been_added_ = 2131427898;
			
			public const int the_transfer_amount_must_be_less_than_the_available_balance_ = 2131427503;
			
			public const int there_are_no_messages__send_a_secure_message_to_begin_ = 2131427457;
			
			public const int there_are_no_transfer_accounts_available__add_a_new_account_to_begin_ = 2131427482;
			
			public const int there_was_an_error_saving_your_login_information__please_reboot_your_device_and_try_again_ = 2131427787;
			
			public const int there_were_updates_made_to_the_fingerprint_on_your_device__to_update_selvavan_banking_with_those_changes_and_continue_using_your_fingerprint_to_log_in__please_go_to_settings_and_enable_use_fingerprint_for_login_ = 2131427952;
			
			public const int this_feature_is_not_currently_available_ = 2131427605;
			
			public const int this_may_take_up_to_a_minute = 2131427713;
			
			public const int this_year = 2131427502;
			
			public const int timeout_alert = 2131428119;
			
			public const int to = 2131427566;
			
			public const int to_deposit_a_check__head_over_to_settings_and_allow_access_to_your_camera_ = 2131427416;
			
			public const int to_deposit_a_check__we_ll_need_access_to_your_camera_and_photo_library_ = 2131427441;
			
			public const int to_lowercase = 2131428178;
			
			public const int to_report_your_card_lost_or_stolen_call__0_ = 2131427930;
			
			public const int to_speak_with_a_representative_to_begin_the_fraud_reporting_process_call__0_ = 2131427929;
			
			public const int to_uppercase = 2131428175;
			
			public const int today = 2131428113;
			
			public const int total_deposit_balance = 2131427815;
			
			public const int total_payment_amount = 2131428058;
			
			public const int total_unpaid_late_charges = 2131428057;
			
			public const int transaction_details = 2131427799;
			
			public const int transactions = 2131427811;
			
			public const int transfer = 2131427473;
			
			public const int transfer__0__from = 2131427671;
			
			public const int transfer__0__from_ = 2131427619;
			
			public const int transfer_account_added_ = 2131427553;
			
			public const int transfer_accounts = 2131427478;
			
			public const int transfer_amount = 2131427499;
			
			public const int transfer_date = 2131427512;
			
			public const int transfer_from = 2131427485;
			
			public const int transfer_id = 2131427567;
			
			public const int transfer_to = 2131427509;
			
			public const int travel_notification = 2131427679;
			
			public const int traveling_soon_ = 2131427691;
			
			public const int trouble_logging_in_ = 2131427987;
			
			public const int try_again = 2131427920;
			
			public const int type_of_account = 2131427561;
			
			public const int unable_to_load = 2131427918;
			
			public const int under_maintenance = 2131427966;
			
			public const int undo = 2131427448;
			
			public const int unknown_error = 2131427990;
			
			public const int unlimited = 2131427904;
			
			public const int unread_messages = 2131427454;
			
			public const int update = 2131427833;
			
			public const int update_account_nickname = 2131428139;
			
			public const int update_account_number = 2131427873;
			
			public const int update_address = 2131427760;
			
			public const int update_all_details_of_the_payment_below_ = 2131427839;
			
			public const int update_all_transfer_information_below = 2131427580;
			
			public const int update_amount = 2131427586;
			
			public const int update_comments = 2131427697;
			
			public const int update_email_address = 2131427765;
			
			public const int update_filter = 2131427403;
			
			public const int update_filters = 2131427472;
			
			public const int update_memo = 2131427508;
			
			public const int update_name_on_account = 2131427871;
			
			public const int update_nickname = 2131427596;
			
			public const int update_payee_address = 2131427868;
			
			public const int update_payee_name = 2131427886;
			
			public const int update_payment = 2131427840;
			
			public const int update_phone_number = 2131427783;
			
			public const int update_pin = 2131427602;
			
			public const int update_pin_affinity = 2131428145;
			
			public const int update_settings = 2131427943;
			
			public const int update_settings_n = 2131427951;
			
			public const int update_the_email_address_associated_with_the_primary_account_ = 2131427767;
			
			public const int update_the_mailing_address_associated_with_the_primary_account_ = 2131427758;
			
			public const int update_the_nickname_and_review_the_account_information_ = 2131427542;
			
			public const int update_the_phone_number_associated_with_the_primary_account_ = 2131427781;
			
			public const int update_transfer = 2131427583;
			
			public const int update_transfer_failed = 2131427585;
			
			public const int update_your_address = 2131427757;
			
			public const int update_your_email = 2131427766;
			
			public const int update_your_phone_number = 2131427780;
			
			public const int use_face_id = 2131427997;
			
			public const int use_fingerprint = 2131427998;
			
			public const int use_login_pin = 2131427999;
			
			public const int use_pin_for_login = 2131427601;
			
			public const int username = 2131427994;
			
			public const int verification_required = 2131427788;
			
			public const int view_as_pdf = 2131428009;
			
			public const int view_atm_rebate = 2131427608;
			
			public const int view_atms_near_you = 2131427816;
			
			public const int view_balance_preview_before_login = 2131427600;
			
			public const int view_your_info = 2131427763;
			
			public const int warning = 2131427675;
			
			public const int was_your_card_lost_or_stolen_ = 2131427736;
			
			public const int we_are_unable_to_send_you_a_text_message_with_your_code___we_can_t_send_a_code_to_your_email_either_as_it_has_not_been_verified_yet_ = 2131428024;
			
			public const int we_are_unable_to_send_you_n_a_text_message = 2131428022;
			
			public const int we_cannot_send_you_a__none_time_code_at_this_time = 2131428023;
			
			public const int we_were_unable_to_load_your_information__if_the_problem_continues_contact_us_ = 2131427919;
			
			public const int we_will_send_your_new_card_to_the_address_on_file_for_your_account__to_update_your_address__call_us_at__0_ = 2131427640;
			
			public const int welcome = 2131427450;
			
			public const int welcome_ = 2131427449;
			
			public const int where_was_your_card_lost_or_stolen_ = 2131427656;
			
			public const int with_aldevo_you_can_quickly_pay_your_bills_directly_from_your_phone__add_a_payee_to_begin_ = 2131427865;
			
			public const int withdraw_and_post = 2131427515;
			
			public const int withdrawal = 2131427495;
			
			public const int work = 2131427779;
			
			public const int would_you_mind_taking_a_moment_to_rate_us_in_the = 2131427928;
			
			public const int write_a_comment = 2131427695;
			
			public const int write_a_memo = 2131427506;
			
			public const int year_to_date_interest_earned = 2131428095;
			
			public const int yes = 2131427653;
			
			public const int yesterday = 2131428114;
			
			public const int you_can_deposit_checks_or_money_orders_quickly_and_easily = 2131427412;
			
			public const int you_don_t_have_enough_funds_in_your_savings__s01__account_to_pay_for_express_shipping__transfer__0__from_one_of_the_accounts_below_in_order_to_continue_with_this_shipping_option_ = 2131427618;
			
			public const int you_have__0__more_tries_to_get_the_security_question_right_before_you_will_be_locked_out_of_your_account_ = 2131427705;
			
			public const int you_have_until__0__to_accept_the_terms_ = 2131427818;
			
			public const int you_indicated_that_there_may_be_fraudulent_activity_on_your_account__if_you_believe_any_of_the_posted_transactions_were_fraudulent__please_call_us_now_ = 2131427626;
			
			public const int you_must_accept_by__b__0___b_ = 2131428010;
			
			public const int you_recently_made_changes_to_your_account__please_login_with_your_username_and_password_to_reset_your_login_settings_ = 2131427976;
			
			public const int you_will_be_asked_to_log_in_again_ = 2131427405;
			
			public const int your_account_has_nbeen_locked = 2131427973;
			
			public const int your_account_is_not_eligible_for_this_service_at_this_time____ncall_1__0__or_login_to_your_aldevo_online_banking_on_your_desktop_to_get_started_ = 2131427866;
			
			public const int your_account_is_not_eligible_for_this_service_at_this_time____ncall_1__0__to_get_started_ = 2131427410;
			
			public const int your_account_number_is_ = 2131427940;
			
			public const int your_atm_rebate = 2131427941;
			
			public const int your_card = 2131427647;
			
			public const int your_card_has_been_activated_ = 2131427710;
			
			public const int your_card_has_been_deactivated__n = 2131427637;
			
			public const int your_card_has_been_deactivated__nyou_should_receive_your_new_card_in__0__business_days_ = 2131427638;
			
			public const int your_deposit_has_been_submitted_ = 2131427433;
			
			public const int your_membership_number_is_ = 2131427953;
			
			public const int your_message_has_been_sent_ = 2131427465;
			
			public const int your_payment_has_been_scheduled_ = 2131427909;
			
			public const int your_request_has_been_submitted__nyou_will_receive_your_card_in__0__business_days_ = 2131427719;
			
			public const int your_request_is_being_processed_ = 2131427720;
			
			public const int your_search_yielded_no_results_ = 2131427657;
			
			public const int your_transfer_has_been_scheduled_ = 2131427493;
			
			public const int your_transfer_has_been_sent_ = 2131427492;
			
			public const int your_travel_notification_has_been_submitted_ = 2131427683;
			
			public const int ytd_insurance_paid = 2131428063;
			
			public const int ytd_interest_paid = 2131428061;
			
			public const int ytd_principal_paid = 2131428060;
			
			public const int ytd_taxes_paid = 2131428062;
			
			public const int zip_code = 2131427759;
		}
	}
}
#pragma warning restore 1591
