// Stand-in for the shop's REST API: starts it (http://127.0.0.1:5080 unless --urls says otherwise) until stopped.
ApiServer.ShopApi.Start(args: args).WaitForShutdown();
