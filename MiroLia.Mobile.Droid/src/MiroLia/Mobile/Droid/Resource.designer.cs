#pragma warning disable 1591
[assembly: global::Android.Runtime.ResourceDesignerAttribute("MiroLia.Mobile.Droid.Resource", IsApplication=true)]

namespace MiroLia.Mobile.Droid {
	
	
	public partial class Resource {
		public class Animation {
			
			// aapt resource value: 0x7f010000
			public const int abc_fade_in = 2130771968;
			
			static Animation() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Animation() {
			}
		}
		
		public class Drawable {
			
			// aapt resource value: 0x7f070000
			public const int A3_black_framed_prints_image = 2131165184;
			
			// aapt resource value: 0x7f070001
			public const int A3_white_framed_prints_image = 2131165185;
			
			// aapt resource value: 0x7f070002
			public const int BTC_1 = 2131165186;
			
			// aapt resource value: 0x7f070003
			public const int BTC_2 = 2131165187;
			
			// aapt resource value: 0x7f070004
			public const int BTC_3 = 2131165188;
			
			// aapt resource value: 0x7f070005
			public const int BTC_4 = 2131165189;
			
			// aapt resource value: 0x7f070008
			public const int category_canvas = 2131165192;
			
			// aapt resource value: 0x7f070009
			public const int category_frame = 2131165193;
			
			// aapt resource value: 0x7f07000a
			public const int category_photoblock = 2131165194;
			
			// aapt resource value: 0x7f07000b
			public const int category_photoprints = 2131165195;
			
			// aapt resource value: 0x7f07000c
			public const int flag_gb = 2131165196;
			
			// aapt resource value: 0x7f07000d
			public const int flag_ie = 2131165197;
			
			// aapt resource value: 0x7f07000e
			public const int framed_print_mockup_black_landscape = 2131165198;
			
			// aapt resource value: 0x7f07000f
			public const int framed_print_mockup_black_portrait = 2131165199;
			
			// aapt resource value: 0x7f070010
			public const int framed_print_mockup_white_landscape = 2131165200;
			
			// aapt resource value: 0x7f070011
			public const int framed_print_mockup_white_portrait = 2131165201;
			
			// aapt resource value: 0x7f070012
			public const int frameprints_portrait_bg_shape = 2131165202;
			
			// aapt resource value: 0x7f070013
			public const int ic_selected = 2131165203;
			
			// aapt resource value: 0x7f070014
			public const int icon_menu = 2131165204;
			
			// aapt resource value: 0x7f070015
			public const int ListviewGradient = 2131165205;
			
			// aapt resource value: 0x7f070016
			public const int ListviewImageBackground = 2131165206;
			
			// aapt resource value: 0x7f070017
			public const int mobile_case = 2131165207;
			
			// aapt resource value: 0x7f070018
			public const int ovalbtn = 2131165208;
			
			// aapt resource value: 0x7f070019
			public const int paper_printing_framed = 2131165209;
			
			// aapt resource value: 0x7f07001a
			public const int photo = 2131165210;
			
			// aapt resource value: 0x7f07001b
			public const int photo_bk = 2131165211;
			
			// aapt resource value: 0x7f07001c
			public const int poster = 2131165212;
			
			// aapt resource value: 0x7f07001d
			public const int print3 = 2131165213;
			
			// aapt resource value: 0x7f07001e
			public const int print4 = 2131165214;
			
			// aapt resource value: 0x7f07001f
			public const int radio_btn_selected = 2131165215;
			
			// aapt resource value: 0x7f070020
			public const int radio_btn_unselected = 2131165216;
			
			// aapt resource value: 0x7f070021
			public const int RoundedBorder = 2131165217;
			
			// aapt resource value: 0x7f070022
			public const int WTC_1 = 2131165218;
			
			// aapt resource value: 0x7f070023
			public const int WTC_2 = 2131165219;
			
			// aapt resource value: 0x7f070024
			public const int WTC_3 = 2131165220;
			
			// aapt resource value: 0x7f070025
			public const int WTC_4 = 2131165221;
			
			static Drawable() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Drawable() {
			}
		}
		
		public class Id {
			
			// aapt resource value: 0x7f090000
			public const int addMorePhotosButton = 2131296256;
			
			// aapt resource value: 0x7f090001
			public const int addMoreSizesButton = 2131296257;
			
			// aapt resource value: 0x7f090002
			public const int addProductsButton = 2131296258;
			
			// aapt resource value: 0x7f090003
			public const int babyBirthDateEditText = 2131296259;
			
			// aapt resource value: 0x7f090004
			public const int babyBirthTimeEditText = 2131296260;
			
			// aapt resource value: 0x7f090005
			public const int babyNameEditText = 2131296261;
			
			// aapt resource value: 0x7f090006
			public const int babyWeightEditText = 2131296262;
			
			// aapt resource value: 0x7f090007
			public const int backButton = 2131296263;
			
			// aapt resource value: 0x7f090008
			public const int background = 2131296264;
			
			// aapt resource value: 0x7f090009
			public const int badgeTextView = 2131296265;
			
			// aapt resource value: 0x7f09000a
			public const int bcg = 2131296266;
			
			// aapt resource value: 0x7f09000b
			public const int btn_addmorephotos = 2131296267;
			
			// aapt resource value: 0x7f09000c
			public const int btn_continue = 2131296268;
			
			// aapt resource value: 0x7f09000d
			public const int btn_crop = 2131296269;
			
			// aapt resource value: 0x7f09000e
			public const int btnContinue = 2131296270;
			
			// aapt resource value: 0x7f09000f
			public const int cardNumberField = 2131296271;
			
			// aapt resource value: 0x7f090010
			public const int cartButton = 2131296272;
			
			// aapt resource value: 0x7f090011
			public const int cartNavigation = 2131296273;
			
			// aapt resource value: 0x7f090012
			public const int checkout_items_container = 2131296274;
			
			// aapt resource value: 0x7f090013
			public const int checkoutButton = 2131296275;
			
			// aapt resource value: 0x7f090014
			public const int CheckoutItemsContainer = 2131296276;
			
			// aapt resource value: 0x7f090015
			public const int checkoutItemsContainer = 2131296277;
			
			// aapt resource value: 0x7f090016
			public const int checkoutListView = 2131296278;
			
			// aapt resource value: 0x7f090017
			public const int circular_progress_bar = 2131296279;
			
			// aapt resource value: 0x7f090018
			public const int contactUsNavigation = 2131296280;
			
			// aapt resource value: 0x7f090019
			public const int continue_button = 2131296281;
			
			// aapt resource value: 0x7f09001a
			public const int ContinueButton = 2131296282;
			
			// aapt resource value: 0x7f09001b
			public const int continueButton = 2131296283;
			
			// aapt resource value: 0x7f09001c
			public const int cost_price_text_view = 2131296284;
			
			// aapt resource value: 0x7f09001d
			public const int cost_title_text_view = 2131296285;
			
			// aapt resource value: 0x7f09001e
			public const int countryDescriptionLabel1 = 2131296286;
			
			// aapt resource value: 0x7f09001f
			public const int countryDescriptionLabel2 = 2131296287;
			
			// aapt resource value: 0x7f090020
			public const int countryLabel1 = 2131296288;
			
			// aapt resource value: 0x7f090021
			public const int countryLabel2 = 2131296289;
			
			// aapt resource value: 0x7f090022
			public const int cropImageView = 2131296290;
			
			// aapt resource value: 0x7f090023
			public const int cvvField = 2131296291;
			
			// aapt resource value: 0x7f090024
			public const int dateMarriedEditText = 2131296292;
			
			// aapt resource value: 0x7f090025
			public const int decreasePrintQuantityImageButton = 2131296293;
			
			// aapt resource value: 0x7f090026
			public const int deleteButton = 2131296294;
			
			// aapt resource value: 0x7f090027
			public const int deleteItemButton = 2131296295;
			
			// aapt resource value: 0x7f090028
			public const int deliveryCostsText = 2131296296;
			
			// aapt resource value: 0x7f090029
			public const int descriptionTextView = 2131296297;
			
			// aapt resource value: 0x7f09002a
			public const int detailsContainer = 2131296298;
			
			// aapt resource value: 0x7f09002b
			public const int discountLayout = 2131296299;
			
			// aapt resource value: 0x7f09002c
			public const int discountText = 2131296300;
			
			// aapt resource value: 0x7f09002d
			public const int doneButton = 2131296301;
			
			// aapt resource value: 0x7f09002e
			public const int drawer_layout = 2131296302;
			
			// aapt resource value: 0x7f09002f
			public const int email_address_edit_text = 2131296303;
			
			// aapt resource value: 0x7f090030
			public const int expMonthField = 2131296304;
			
			// aapt resource value: 0x7f090031
			public const int expYearField = 2131296305;
			
			// aapt resource value: 0x7f090032
			public const int faqNavigation = 2131296306;
			
			// aapt resource value: 0x7f090033
			public const int first_name_edit_text = 2131296307;
			
			// aapt resource value: 0x7f090034
			public const int flagImageView1 = 2131296308;
			
			// aapt resource value: 0x7f090035
			public const int flagImageView2 = 2131296309;
			
			// aapt resource value: 0x7f090036
			public const int forgotPasswordButton = 2131296310;
			
			// aapt resource value: 0x7f090037
			public const int gridview = 2131296311;
			
			// aapt resource value: 0x7f090038
			public const int gridView1 = 2131296312;
			
			// aapt resource value: 0x7f090039
			public const int herNameEditText = 2131296313;
			
			// aapt resource value: 0x7f09003a
			public const int hisNameEditText = 2131296314;
			
			// aapt resource value: 0x7f09003b
			public const int homeNavigation = 2131296315;
			
			// aapt resource value: 0x7f09003c
			public const int imageButton = 2131296316;
			
			// aapt resource value: 0x7f09003d
			public const int imageThumb = 2131296317;
			
			// aapt resource value: 0x7f09003e
			public const int imageView = 2131296318;
			
			// aapt resource value: 0x7f09003f
			public const int imageViewImage1 = 2131296319;
			
			// aapt resource value: 0x7f090040
			public const int img = 2131296320;
			
			// aapt resource value: 0x7f090041
			public const int increasePrintQuantityImageButton = 2131296321;
			
			// aapt resource value: 0x7f090042
			public const int initCircularProgressBar = 2131296322;
			
			// aapt resource value: 0x7f090043
			public const int item_price_text_view = 2131296323;
			
			// aapt resource value: 0x7f090044
			public const int item_title_text_view = 2131296324;
			
			// aapt resource value: 0x7f090045
			public const int itemDescriptionLabel = 2131296325;
			
			// aapt resource value: 0x7f090046
			public const int itemImageView = 2131296326;
			
			// aapt resource value: 0x7f090047
			public const int itemNameLabel = 2131296327;
			
			// aapt resource value: 0x7f090048
			public const int itemPriceLabel = 2131296328;
			
			// aapt resource value: 0x7f090049
			public const int itemTextView = 2131296329;
			
			// aapt resource value: 0x7f09004a
			public const int itemTitle = 2131296330;
			
			// aapt resource value: 0x7f09004b
			public const int itemTitleTextView = 2131296331;
			
			// aapt resource value: 0x7f09004c
			public const int itemValueTextView = 2131296332;
			
			// aapt resource value: 0x7f09004d
			public const int labLayout1 = 2131296333;
			
			// aapt resource value: 0x7f09004e
			public const int labLayout2 = 2131296334;
			
			// aapt resource value: 0x7f09004f
			public const int labSelectedImage1 = 2131296335;
			
			// aapt resource value: 0x7f090050
			public const int labSelectedImage2 = 2131296336;
			
			// aapt resource value: 0x7f090051
			public const int last_name_edit_text = 2131296337;
			
			// aapt resource value: 0x7f090052
			public const int letsGoButton = 2131296338;
			
			// aapt resource value: 0x7f090053
			public const int listView = 2131296339;
			
			// aapt resource value: 0x7f090054
			public const int listview = 2131296340;
			
			// aapt resource value: 0x7f090055
			public const int listviewFrame = 2131296341;
			
			// aapt resource value: 0x7f090056
			public const int loginEmailTextInputEditText = 2131296342;
			
			// aapt resource value: 0x7f090057
			public const int loginPasswordTextInputEditText = 2131296343;
			
			// aapt resource value: 0x7f090058
			public const int lst_SelectedPhotos = 2131296344;
			
			// aapt resource value: 0x7f090059
			public const int nav_view = 2131296345;
			
			// aapt resource value: 0x7f09005a
			public const int orderCardButton = 2131296346;
			
			// aapt resource value: 0x7f09005b
			public const int orderitem_addmoresizes = 2131296347;
			
			// aapt resource value: 0x7f09005c
			public const int orderitem_addqty = 2131296348;
			
			// aapt resource value: 0x7f09005d
			public const int orderitem_decrqty = 2131296349;
			
			// aapt resource value: 0x7f09005e
			public const int orderitem_deleteButton = 2131296350;
			
			// aapt resource value: 0x7f09005f
			public const int orderitem_dimensions = 2131296351;
			
			// aapt resource value: 0x7f090060
			public const int orderitem_imageView = 2131296352;
			
			// aapt resource value: 0x7f090061
			public const int orderitem_linearLayout = 2131296353;
			
			// aapt resource value: 0x7f090062
			public const int orderitem_qty = 2131296354;
			
			// aapt resource value: 0x7f090063
			public const int orderItemPriceTextView = 2131296355;
			
			// aapt resource value: 0x7f090064
			public const int orderItemTitle = 2131296356;
			
			// aapt resource value: 0x7f090065
			public const int password_edit_text = 2131296357;
			
			// aapt resource value: 0x7f090066
			public const int paymentWebView = 2131296358;
			
			// aapt resource value: 0x7f090067
			public const int payNowButton = 2131296359;
			
			// aapt resource value: 0x7f090068
			public const int priceContainerView = 2131296360;
			
			// aapt resource value: 0x7f090069
			public const int priceListView = 2131296361;
			
			// aapt resource value: 0x7f09006a
			public const int priceTextView = 2131296362;
			
			// aapt resource value: 0x7f09006b
			public const int pricingContainer = 2131296363;
			
			// aapt resource value: 0x7f09006c
			public const int printQuantityTextView = 2131296364;
			
			// aapt resource value: 0x7f09006d
			public const int printSizeDescriptionTextView = 2131296365;
			
			// aapt resource value: 0x7f09006e
			public const int printSizeLinearLayout = 2131296366;
			
			// aapt resource value: 0x7f09006f
			public const int printSizeSelectionListView = 2131296367;
			
			// aapt resource value: 0x7f090070
			public const int printsReviewImageView = 2131296368;
			
			// aapt resource value: 0x7f090071
			public const int productCostsText = 2131296369;
			
			// aapt resource value: 0x7f090072
			public const int promo_code_button = 2131296370;
			
			// aapt resource value: 0x7f090073
			public const int promoCodeButton = 2131296371;
			
			// aapt resource value: 0x7f090074
			public const int promoCodeLayout = 2131296372;
			
			// aapt resource value: 0x7f090075
			public const int removeDiscountButton = 2131296373;
			
			// aapt resource value: 0x7f090076
			public const int save_button = 2131296374;
			
			// aapt resource value: 0x7f090077
			public const int sectionItemsContainer = 2131296375;
			
			// aapt resource value: 0x7f090078
			public const int sectionTitleTextView = 2131296376;
			
			// aapt resource value: 0x7f090079
			public const int selectedPrintsReviewListView = 2131296377;
			
			// aapt resource value: 0x7f09007a
			public const int ship_address_line1_edit_text = 2131296378;
			
			// aapt resource value: 0x7f09007b
			public const int ship_address_line2_edit_text = 2131296379;
			
			// aapt resource value: 0x7f09007c
			public const int ship_city_edit_text = 2131296380;
			
			// aapt resource value: 0x7f09007d
			public const int ship_country_edit_text = 2131296381;
			
			// aapt resource value: 0x7f09007e
			public const int ship_county_edit_text = 2131296382;
			
			// aapt resource value: 0x7f09007f
			public const int ship_postcode_edit_text = 2131296383;
			
			// aapt resource value: 0x7f090080
			public const int ship_to_address_line = 2131296384;
			
			// aapt resource value: 0x7f090081
			public const int sign_up_button = 2131296385;
			
			// aapt resource value: 0x7f090082
			public const int signInButton = 2131296386;
			
			// aapt resource value: 0x7f090083
			public const int signInNoAccountButton = 2131296387;
			
			// aapt resource value: 0x7f090084
			public const int signOutNavigation = 2131296388;
			
			// aapt resource value: 0x7f090085
			public const int subtitleTextView = 2131296389;
			
			// aapt resource value: 0x7f090086
			public const int textViewDescription = 2131296390;
			
			// aapt resource value: 0x7f090087
			public const int textViewTitle = 2131296391;
			
			// aapt resource value: 0x7f090088
			public const int titleText = 2131296392;
			
			// aapt resource value: 0x7f090089
			public const int titleTextView = 2131296393;
			
			// aapt resource value: 0x7f09008a
			public const int toolbar = 2131296394;
			
			// aapt resource value: 0x7f09008b
			public const int total_text_view = 2131296395;
			
			// aapt resource value: 0x7f09008c
			public const int totalText = 2131296396;
			
			// aapt resource value: 0x7f09008d
			public const int totalTextView = 2131296397;
			
			// aapt resource value: 0x7f09008e
			public const int txt_title = 2131296398;
			
			// aapt resource value: 0x7f09008f
			public const int utilText = 2131296399;
			
			static Id() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Id() {
			}
		}
		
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
			public const int activity_canvas_order_review = 2131558564;
			public const int activity_checkout = 2131558565;
			public const int activity_framedprintorderreview = 2131558566;
			public const int activity_photo_block_upload = 2131558567;
			public const int activityCanvasDetail = 2131558568;
			public const int AddMoreSizesProductPage = 2131558569;
			public const int checkout_cart_cost_item = 2131558570;
			public const int greeting_card_price_layout = 2131558571;
			public const int lv_cart_item = 2131558572;
			public const int lv_frameprint_option_item = 2131558573;
			public const int order_item = 2131558574;
			public const int order_item_sizerow = 2131558575;
			public const int OrderReviewItem = 2131558576;
			public const int page_select_profile = 2131558577;
			public const int PhotoBlockOrderReviewActivity = 2131558578;
			public const int receipt_item = 2131558579;
			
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
		
		public partial class Style {
			
			static Style() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Style() {
			}
		}
	}
}
#pragma warning restore 1591
