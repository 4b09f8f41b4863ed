CS = $(shell find src/App_Code -name '*.cs')

all: src/bin/stubs.dll

src/bin/stubs.dll: $(wildcard stubs/*.cs)
	mkdir -p src/bin
	mcs -nologo -t:library -out:$@ -r:System.Configuration.dll $^

build/Tests.dll: src/bin/stubs.dll tests/Tests.cs $(CS)
	mkdir -p build
	cp src/bin/stubs.dll build/
	cp src/Web.config build/Tests.dll.config
	mcs -nologo -t:library -out:$@ -r:System.Web.dll -r:System.Web.Services.dll -r:System.Data.dll -r:System.Configuration.dll -r:System.Xml.dll -r:build/stubs.dll $$(pkg-config --libs nunit) tests/Tests.cs $(CS)

test: build/Tests.dll
	rm -f build/JCXT.db
	sqlite3 build/JCXT.db < src/App_Data/JCXT.sql
	nunit-console -nologo build/Tests.dll

run: all
	test -f src/App_Data/JCXT.db || sqlite3 src/App_Data/JCXT.db < src/App_Data/JCXT.sql
	nginx -p $(CURDIR) -c nginx.conf & fastcgi-mono-server4 /applications=/:$(CURDIR)/src /socket=tcp:127.0.0.1:9000

.PHONY: all test run
