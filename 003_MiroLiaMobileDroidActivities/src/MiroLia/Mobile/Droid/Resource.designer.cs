#pragma warning disable 1591

namespace MiroLia.Mobile.Droid {
	
	
	public partial class Resource {
		public class Layout {
			public const int abc_action_bar_title_item = 2131558400;
			public const int abc_action_bar_up_container = 2131558401;
			public const int abc_action_menu_item_layout = 2131558402;
			public const int abc_action_menu_layout = 2131558403;
			public const int abc_action_mode_bar = 2131558404;
			public const int abc_action_mode_close_item_material = 2131558405;
			public const int abc_activity_chooser_view = 2131558406;
			public const int abc_activity_chooser_view_list_item = 2131558407;
			public const int abc_alert_dialog_button_bar_material = 2131558408;
			public const int abc_alert_dialog_material = 2131558409;
			public const int abc_alert_dialog_title_material = 2131558410;
			public const int abc_cascading_menu_item_layout = 2131558411;
			public const int abc_dialog_title_material = 2131558412;
			public const int abc_expanded_menu_layout = 2131558413;
			public const int abc_list_menu_item_checkbox = 2131558414;
			public const int abc_list_menu_item_icon = 2131558415;
			public const int abc_list_menu_item_layout = 2131558416;
			public const int abc_list_menu_item_radio = 2131558417;
			public const int abc_popup_menu_header_item_layout = 2131558418;
			public const int abc_popup_menu_item_layout = 2131558419;
			public const int abc_screen_content_include = 2131558420;
			public const int abc_screen_simple = 2131558421;
			public const int abc_screen_simple_overlay_action_mode = 2131558422;
			public const int abc_screen_toolbar = 2131558423;
			public const int abc_search_dropdown_item_icons_2line = 2131558424;
			public const int abc_search_view = 2131558425;
			public const int abc_select_dialog_material = 2131558426;
			public const int abc_tooltip = 2131558427;
			public const int activity_add_address = 2131558428;
			public const int activity_baby_details = 2131558429;
			public const int activity_cart = 2131558430;
			public const int activity_cart_checkout = 2131558431;
			public const int activity_cropping = 2131558432;
			public const int activity_frame_print_builder = 2131558433;
			public const int activity_framed_prints_list = 2131558434;
			public const int activity_greeting_card_builder = 2131558435;
			public const int activity_greeting_card_detail = 2131558436;
			public const int activity_greeting_card_order_review = 2131558437;
			public const int activity_greeting_card_template_list = 2131558438;
			public const int activity_home = 2131558439;
			public const int activity_login = 2131558440;
			public const int activity_order_review = 2131558441;
			public const int activity_payment = 2131558442;
			public const int activity_payment_authentication = 2131558443;
			public const int activity_payment_confirmed = 2131558444;
			public const int activity_photo_block_builder = 2131558445;
			public const int activity_photo_block_detail = 2131558446;
			public const int activity_photo_print_prices = 2131558447;
			public const int activity_photo_size = 2131558448;
			public const int activity_pricing = 2131558449;
			public const int activity_register = 2131558450;
			public const int activity_select_album = 2131558451;
			public const int activity_select_orientation = 2131558452;
			public const int activity_select_photos = 2131558453;
			public const int activity_selected_photo_blocks_review = 2131558454;
			public const int activity_selected_prints_review = 2131558455;
			public const int activity_upload = 2131558456;
			public const int activity_wedding_details = 2131558457;
			public const int activity_welcome = 2131558458;
			public const int alert_dialog = 2131558459;
			public const int browser_actions_context_menu_page = 2131558460;
			public const int browser_actions_context_menu_row = 2131558461;
			public const int crop_image_activity = 2131558462;
			public const int crop_image_view = 2131558463;
			public const int custom_dialog = 2131558464;
			public const int design_bottom_navigation_item = 2131558465;
			public const int design_bottom_sheet_dialog = 2131558466;
			public const int design_layout_snackbar = 2131558467;
			public const int design_layout_snackbar_include = 2131558468;
			public const int design_layout_tab_icon = 2131558469;
			public const int design_layout_tab_text = 2131558470;
			public const int design_menu_item_action_area = 2131558471;
			public const int design_navigation_item = 2131558472;
			public const int design_navigation_item_header = 2131558473;
			public const int design_navigation_item_separator = 2131558474;
			public const int design_navigation_item_subheader = 2131558475;
			public const int design_navigation_menu = 2131558476;
			public const int design_navigation_menu_item = 2131558477;
			public const int design_text_input_end_icon = 2131558478;
			public const int design_text_input_start_icon = 2131558479;
			public const int edit_top_view = 2131558480;
			public const int error_top_view = 2131558481;
			public const int imagepicker_activity_camera = 2131558482;
			public const int imagepicker_activity_picker = 2131558483;
			public const int imagepicker_item_folder = 2131558484;
			public const int imagepicker_item_image = 2131558485;
			public const int imagepicker_snackbar = 2131558486;
			public const int imagepicker_toolbar = 2131558487;
			public const int item_cart = 2131558488;
			public const int item_checkout = 2131558489;
			public const int item_greeting_card_tile = 2131558490;
			public const int item_home = 2131558491;
			public const int item_photo_size = 2131558492;
			public const int item_select_album = 2131558493;
			public const int item_select_orientation = 2131558494;
			public const int item_select_photo = 2131558495;
			public const int item_selected_prints_review_quantities = 2131558496;
			public const int item_selected_prints_review_row = 2131558497;
			public const int mtrl_alert_dialog = 2131558498;
			public const int mtrl_alert_dialog_actions = 2131558499;
			public const int mtrl_alert_dialog_title = 2131558500;
			public const int mtrl_alert_select_dialog_item = 2131558501;
			public const int mtrl_alert_select_dialog_multichoice = 2131558502;
			public const int mtrl_alert_select_dialog_singlechoice = 2131558503;
			public const int mtrl_calendar_day = 2131558504;
			public const int mtrl_calendar_day_of_week = 2131558505;
			public const int mtrl_calendar_days_of_week = 2131558506;
			public const int mtrl_calendar_horizontal = 2131558507;
			public const int mtrl_calendar_month = 2131558508;
			public const int mtrl_calendar_month_labeled = 2131558509;
			public const int mtrl_calendar_month_navigation = 2131558510;
			public const int mtrl_calendar_months = 2131558511;
			public const int mtrl_calendar_vertical = 2131558512;
			public const int mtrl_calendar_year = 2131558513;
			public const int mtrl_layout_snackbar = 2131558514;
			public const int mtrl_layout_snackbar_include = 2131558515;
			public const int mtrl_picker_actions = 2131558516;
			public const int mtrl_picker_dialog = 2131558517;
			public const int mtrl_picker_fullscreen = 2131558518;
			public const int mtrl_picker_header_dialog = 2131558519;
			public const int mtrl_picker_header_fullscreen = 2131558520;
			public const int mtrl_picker_header_selection_text = 2131558521;
			public const int mtrl_picker_header_title_text = 2131558522;
			public const int mtrl_picker_header_toggle = 2131558523;
			public const int mtrl_picker_text_input_date = 2131558524;
			public const int mtrl_picker_text_input_date_range = 2131558525;
			public const int nav_header = 2131558526;
			public const int notification_action = 2131558527;
			public const int notification_action_tombstone = 2131558528;
			public const int notification_media_action = 2131558529;
			public const int notification_media_cancel_action = 2131558530;
			public const int notification_template_big_media = 2131558531;
			public const int notification_template_big_media_custom = 2131558532;
			public const int notification_template_big_media_narrow = 2131558533;
			public const int notification_template_big_media_narrow_custom = 2131558534;
			public const int notification_template_custom_big = 2131558535;
			public const int notification_template_icon_group = 2131558536;
			public const int notification_template_lines_media = 2131558537;
			public const int notification_template_media = 2131558538;
			public const int notification_template_media_custom = 2131558539;
			public const int notification_template_part_chronometer = 2131558540;
			public const int notification_template_part_time = 2131558541;
			public const int progress_view = 2131558542;
			public const int select_dialog_item_material = 2131558543;
			public const int select_dialog_multichoice_material = 2131558544;
			public const int select_dialog_singlechoice_material = 2131558545;
			public const int success_top_view = 2131558546;
			public const int support_simple_spinner_dropdown_item = 2131558547;
			public const int tabs = 2131558548;
			public const int test_action_chip = 2131558549;
			public const int test_design_checkbox = 2131558550;
			public const int test_reflow_chipgroup = 2131558551;
			public const int test_toolbar = 2131558552;
			public const int test_toolbar_custom_background = 2131558553;
			public const int test_toolbar_elevation = 2131558554;
			public const int test_toolbar_surface = 2131558555;
			public const int text_view_with_line_height_from_appearance = 2131558556;
			public const int text_view_with_line_height_from_layout = 2131558557;
			public const int text_view_with_line_height_from_style = 2131558558;
			public const int text_view_with_theme_line_height = 2131558559;
			public const int text_view_without_line_height = 2131558560;
			public const int toolbar = 2131558561;
			public const int wait_top_view = 2131558562;
			public const int warning_top_view = 2131558563;
			
			static Layout() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Layout() {
			}
		}
		
		public class Menu {
			
			public const int crop_image_menu = 2131623936;
			
			public const int menu = 2131623937;
			
			public const int top_menus = 2131623938;
			
			static Menu() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Menu() {
			}
		}
		
		public class Mipmap {
			
			// aapt resource value: 0x7f0f0000
			public const int ic_launcher = 2131689472;
			
			static Mipmap() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Mipmap() {
			}
		}
		
		public class Plurals {
			
			// aapt resource value: 0x7f100000
			public const int mtrl_badge_content_description = 2131755008;
			
			static Plurals() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Plurals() {
			}
		}
		
		public class String {
			
			// aapt resource value: 0x7f110000
			public const int abc_action_bar_home_description = 2131820544;
			
			// aapt resource value: 0x7f110001
			public const int abc_action_bar_up_description = 2131820545;
			
			// aapt resource value: 0x7f110002
			public const int abc_action_menu_overflow_description = 2131820546;
			
			// aapt resource value: 0x7f110003
			public const int abc_action_mode_done = 2131820547;
			
			// aapt resource value: 0x7f110004
			public const int abc_activity_chooser_view_see_all = 2131820548;
			
			// aapt resource value: 0x7f110005
			public const int abc_activitychooserview_choose_application = 2131820549;
			
			// aapt resource value: 0x7f110006
			public const int abc_capital_off = 2131820550;
			
			// aapt resource value: 0x7f110007
			public const int abc_capital_on = 2131820551;
			
			// aapt resource value: 0x7f110008
			public const int abc_menu_alt_shortcut_label = 2131820552;
			
			// aapt resource value: 0x7f110009
			public const int abc_menu_ctrl_shortcut_label = 2131820553;
			
			// aapt resource value: 0x7f11000a
			public const int abc_menu_delete_shortcut_label = 2131820554;
			
			// aapt resource value: 0x7f11000b
			public const int abc_menu_enter_shortcut_label = 2131820555;
			
			// aapt resource value: 0x7f11000c
			public const int abc_menu_function_shortcut_label = 2131820556;
			
			// aapt resource value: 0x7f11000d
			public const int abc_menu_meta_shortcut_label = 2131820557;
			
			// aapt resource value: 0x7f11000e
			public const int abc_menu_shift_shortcut_label = 2131820558;
			
			// aapt resource value: 0x7f11000f
			public const int abc_menu_space_shortcut_label = 2131820559;
			
			// aapt resource value: 0x7f110010
			public const int abc_menu_sym_shortcut_label = 2131820560;
			
			// aapt resource value: 0x7f110011
			public const int abc_prepend_shortcut_label = 2131820561;
			
			// aapt resource value: 0x7f110012
			public const int abc_search_hint = 2131820562;
			
			// aapt resource value: 0x7f110013
			public const int abc_searchview_description_clear = 2131820563;
			
			// aapt resource value: 0x7f110014
			public const int abc_searchview_description_query = 2131820564;
			
			// aapt resource value: 0x7f110015
			public const int abc_searchview_description_search = 2131820565;
			
			// aapt resource value: 0x7f110016
			public const int abc_searchview_description_submit = 2131820566;
			
			// aapt resource value: 0x7f110017
			public const int abc_searchview_description_voice = 2131820567;
			
			// aapt resource value: 0x7f110018
			public const int abc_shareactionprovider_share_with = 2131820568;
			
			// aapt resource value: 0x7f110019
			public const int abc_shareactionprovider_share_with_application = 2131820569;
			
			// aapt resource value: 0x7f11001a
			public const int abc_toolbar_collapse_description = 2131820570;
			
			// aapt resource value: 0x7f11001b
			public const int app_description = 2131820571;
			
			// aapt resource value: 0x7f11001c
			public const int app_name = 2131820572;
			
			// aapt resource value: 0x7f11001d
			public const int appbar_scrolling_view_behavior = 2131820573;
			
			// aapt resource value: 0x7f11001e
			public const int bottom_sheet_behavior = 2131820574;
			
			// aapt resource value: 0x7f11001f
			public const int branch_key = 2131820575;
			
			// aapt resource value: 0x7f110020
			public const int character_counter_content_description = 2131820576;
			
			// aapt resource value: 0x7f110021
			public const int character_counter_overflowed_content_description = 2131820577;
			
			// aapt resource value: 0x7f110022
			public const int character_counter_pattern = 2131820578;
			
			// aapt resource value: 0x7f110023
			public const int chip_text = 2131820579;
			
			// aapt resource value: 0x7f110024
			public const int clear_text_end_icon_content_description = 2131820580;
			
			// aapt resource value: 0x7f110025
			public const int common_google_play_services_unknown_issue = 2131820581;
			
			// aapt resource value: 0x7f110026
			public const int copy_toast_msg = 2131820582;
			
			// aapt resource value: 0x7f110027
			public const int crop_image_activity_no_permissions = 2131820583;
			
			// aapt resource value: 0x7f110028
			public const int crop_image_activity_title = 2131820584;
			
			// aapt resource value: 0x7f110029
			public const int crop_image_menu_crop = 2131820585;
			
			// aapt resource value: 0x7f11002a
			public const int crop_image_menu_flip = 2131820586;
			
			// aapt resource value: 0x7f11002b
			public const int crop_image_menu_flip_horizontally = 2131820587;
			
			// aapt resource value: 0x7f11002c
			public const int crop_image_menu_flip_vertically = 2131820588;
			
			// aapt resource value: 0x7f11002d
			public const int crop_image_menu_rotate_left = 2131820589;
			
			// aapt resource value: 0x7f11002e
			public const int crop_image_menu_rotate_right = 2131820590;
			
			// aapt resource value: 0x7f11002f
			public const int default_web_client_id = 2131820591;
			
			// aapt resource value: 0x7f110030
			public const int description = 2131820592;
			
			// aapt resource value: 0x7f110031
			public const int error_icon_content_description = 2131820593;
			
			// aapt resource value: 0x7f110032
			public const int exposed_dropdown_menu_content_description = 2131820594;
			
			// aapt resource value: 0x7f110033
			public const int fab_transformation_scrim_behavior = 2131820595;
			
			// aapt resource value: 0x7f110034
			public const int fab_transformation_sheet_behavior = 2131820596;
			
			// aapt resource value: 0x7f110035
			public const int fallback_menu_item_copy_link = 2131820597;
			
			// aapt resource value: 0x7f110036
			public const int fallback_menu_item_open_in_browser = 2131820598;
			
			// aapt resource value: 0x7f110037
			public const int fallback_menu_item_share_link = 2131820599;
			
			// aapt resource value: 0x7f110038
			public const int fcm_fallback_notification_channel_label = 2131820600;
			
			// aapt resource value: 0x7f110039
			public const int gcm_defaultSenderId = 2131820601;
			
			// aapt resource value: 0x7f11003a
			public const int google_api_key = 2131820602;
			
			// aapt resource value: 0x7f11003b
			public const int google_app_id = 2131820603;
			
			// aapt resource value: 0x7f11003c
			public const int google_crash_reporting_api_key = 2131820604;
			
			// aapt resource value: 0x7f11003d
			public const int google_storage_bucket = 2131820605;
			
			// aapt resource value: 0x7f11003e
			public const int hello = 2131820606;
			
			// aapt resource value: 0x7f11003f
			public const int hide_bottom_view_on_scroll_behavior = 2131820607;
			
			// aapt resource value: 0x7f110040
			public const int hint_description = 2131820608;
			
			// aapt resource value: 0x7f110041
			public const int hint_name = 2131820609;
			
			// aapt resource value: 0x7f110042
			public const int icon_content_description = 2131820610;
			
			// aapt resource value: 0x7f110043
			public const int imagepicker_action_done = 2131820611;
			
			// aapt resource value: 0x7f110044
			public const int imagepicker_action_ok = 2131820612;
			
			// aapt resource value: 0x7f110045
			public const int imagepicker_error_create_image_file = 2131820613;
			
			// aapt resource value: 0x7f110046
			public const int imagepicker_error_images_not_exist = 2131820614;
			
			// aapt resource value: 0x7f110047
			public const int imagepicker_error_no_camera = 2131820615;
			
			// aapt resource value: 0x7f110048
			public const int imagepicker_error_unknown = 2131820616;
			
			// aapt resource value: 0x7f110049
			public const int imagepicker_msg_limit_images = 2131820617;
			
			// aapt resource value: 0x7f11004a
			public const int imagepicker_msg_no_camera_permission = 2131820618;
			
			// aapt resource value: 0x7f11004b
			public const int imagepicker_msg_no_images = 2131820619;
			
			// aapt resource value: 0x7f11004c
			public const int imagepicker_msg_no_write_external_storage_camera_permission = 2131820620;
			
			// aapt resource value: 0x7f11004d
			public const int imagepicker_msg_no_write_external_storage_permission = 2131820621;
			
			// aapt resource value: 0x7f11004e
			public const int imagepicker_photo_count_multiple = 2131820622;
			
			// aapt resource value: 0x7f11004f
			public const int imagepicker_photo_count_single = 2131820623;
			
			// aapt resource value: 0x7f110050
			public const int imagepicker_text_gif = 2131820624;
			
			// aapt resource value: 0x7f110051
			public const int imagepicker_title_folder = 2131820625;
			
			// aapt resource value: 0x7f110052
			public const int imagepicker_title_image = 2131820626;
			
			// aapt resource value: 0x7f110053
			public const int info = 2131820627;
			
			// aapt resource value: 0x7f110054
			public const int learn_more = 2131820628;
			
			// aapt resource value: 0x7f110055
			public const int login = 2131820629;
			
			// aapt resource value: 0x7f110056
			public const int mtrl_badge_numberless_content_description = 2131820630;
			
			// aapt resource value: 0x7f110057
			public const int mtrl_chip_close_icon_content_description = 2131820631;
			
			// aapt resource value: 0x7f110058
			public const int mtrl_exceed_max_badge_number_suffix = 2131820632;
			
			// aapt resource value: 0x7f110059
			public const int mtrl_picker_a11y_next_month = 2131820633;
			
			// aapt resource value: 0x7f11005a
			public const int mtrl_picker_a11y_prev_month = 2131820634;
			
			// aapt resource value: 0x7f11005b
			public const int mtrl_picker_announce_current_selection = 2131820635;
			
			// aapt resource value: 0x7f11005c
			public const int mtrl_picker_cancel = 2131820636;
			
			// aapt resource value: 0x7f11005d
			public const int mtrl_picker_confirm = 2131820637;
			
			// aapt resource value: 0x7f11005e
			public const int mtrl_picker_date_header_selected = 2131820638;
			
			// aapt resource value: 0x7f11005f
			public const int mtrl_picker_date_header_title = 2131820639;
			
			// aapt resource value: 0x7f110060
			public const int mtrl_picker_date_header_unselected = 2131820640;
			
			// aapt resource value: 0x7f110061
			public const int mtrl_picker_day_of_week_column_header = 2131820641;
			
			// aapt resource value: 0x7f110062
			public const int mtrl_picker_invalid_format = 2131820642;
			
			// aapt resource value: 0x7f110063
			public const int mtrl_picker_invalid_format_example = 2131820643;
			
			// aapt resource value: 0x7f110064
			public const int mtrl_picker_invalid_format_use = 2131820644;
			
			// aapt resource value: 0x7f110065
			public const int mtrl_picker_invalid_range = 2131820645;
			
			// aapt resource value: 0x7f110066
			public const int mtrl_picker_navigate_to_year_description = 2131820646;
			
			// aapt resource value: 0x7f110067
			public const int mtrl_picker_out_of_range = 2131820647;
			
			// aapt resource value: 0x7f110068
			public const int mtrl_picker_range_header_only_end_selected = 2131820648;
			
			// aapt resource value: 0x7f110069
			public const int mtrl_picker_range_header_only_start_selected = 2131820649;
			
			// aapt resource value: 0x7f11006a
			public const int mtrl_picker_range_header_selected = 2131820650;
			
			// aapt resource value: 0x7f11006b
			public const int mtrl_picker_range_header_title = 2131820651;
			
			// aapt resource value: 0x7f11006c
			public const int mtrl_picker_range_header_unselected = 2131820652;
			
			// aapt resource value: 0x7f11006d
			public const int mtrl_picker_save = 2131820653;
			
			// aapt resource value: 0x7f11006e
			public const int mtrl_picker_text_input_date_hint = 2131820654;
			
			// aapt resource value: 0x7f11006f
			public const int mtrl_picker_text_input_date_range_end_hint = 2131820655;
			
			// aapt resource value: 0x7f110070
			public const int mtrl_picker_text_input_date_range_start_hint = 2131820656;
			
			// aapt resource value: 0x7f110071
			public const int mtrl_picker_text_input_day_abbr = 2131820657;
			
			// aapt resource value: 0x7f110072
			public const int mtrl_picker_text_input_month_abbr = 2131820658;
			
			// aapt resource value: 0x7f110073
			public const int mtrl_picker_text_input_year_abbr = 2131820659;
			
			// aapt resource value: 0x7f110074
			public const int mtrl_picker_toggle_to_calendar_input_mode = 2131820660;
			
			// aapt resource value: 0x7f110075
			public const int mtrl_picker_toggle_to_day_selection = 2131820661;
			
			// aapt resource value: 0x7f110076
			public const int mtrl_picker_toggle_to_text_input_mode = 2131820662;
			
			// aapt resource value: 0x7f110077
			public const int mtrl_picker_toggle_to_year_selection = 2131820663;
			
			// aapt resource value: 0x7f110078
			public const int notnow = 2131820664;
			
			// aapt resource value: 0x7f110079
			public const int password_toggle_content_description = 2131820665;
			
			// aapt resource value: 0x7f11007a
			public const int path_password_eye = 2131820666;
			
			// aapt resource value: 0x7f11007b
			public const int path_password_eye_mask_strike_through = 2131820667;
			
			// aapt resource value: 0x7f11007c
			public const int path_password_eye_mask_visible = 2131820668;
			
			// aapt resource value: 0x7f11007d
			public const int path_password_strike_through = 2131820669;
			
			// aapt resource value: 0x7f11007e
			public const int pick_image_intent_chooser_title = 2131820670;
			
			// aapt resource value: 0x7f11007f
			public const int project_id = 2131820671;
			
			// aapt resource value: 0x7f110080
			public const int quantity = 2131820672;
			
			// aapt resource value: 0x7f110082
			public const int sign_in_text = 2131820674;
			
			// aapt resource value: 0x7f110081
			public const int search_menu_title = 2131820673;
			
			// aapt resource value: 0x7f110083
			public const int signin = 2131820675;
			
			// aapt resource value: 0x7f110084
			public const int signing_in = 2131820676;
			
			// aapt resource value: 0x7f110085
			public const int status_bar_notification_info_overflow = 2131820677;
			
			// aapt resource value: 0x7f110086
			public const int tab1 = 2131820678;
			
			// aapt resource value: 0x7f110087
			public const int tab2 = 2131820679;
			
			// aapt resource value: 0x7f110088
			public const int text = 2131820680;
			
			// aapt resource value: 0x7f110089
			public const int title = 2131820681;
			
			// aapt resource value: 0x7f11008a
			public const int version_number = 2131820682;
			
			static String() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private String() {
			}
		}
	}
}
#pragma warning restore 1591
